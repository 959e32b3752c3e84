/*
 * Exercises the context menu of sound buttons on an open MainForm and what its items switch on: a
 * fading-deck button, intro and outro detection, titles from tags or from the file name, the path
 * dialog, copy and paste, stop and highlight, and dragging one button onto another. Each test
 * opens its own form in a using block, so the form is disposed even when an assert fails. Results
 * are read back through the buttons' public properties and through DjController.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jingle.Enums;
using Jingle.Properties;
using Xunit;

public class ContextMenuTests
{
    [Fact]
    public void AFadingDeckButtonFadesOutEveryPlayingButtonAndPulses()
    {
        using (MainForm form = Ui.Open())
        {
            // The fading deck time is set before any button plays. The test then waits for both
            // buttons to reach Stopped, so the fade has to finish inside Ui.WaitUntil.
            DjController.SetFadingDeckTime(5);
            string clip = Ui.Wav("deck.wav", 0, 10, 0);
            List<SoundButton> buttons = Ui.Buttons(form);
            SoundButton first = Ui.Assign(buttons[0], clip);
            // Only the second button is switched to Mix, so the fade is checked on one button in
            // Mix and one left in its default mode.
            SoundButton second = Ui.Assign(buttons[1], clip, s => s["PlayMode"] = (int)JinglePlayType.Mix);
            SoundButton fading = buttons[2];
            // Choosing Fading Deck turns the third button into the global fade button. The test
            // expects UseForGlobalFade to be set and the title replaced by the Fading resource
            // string, before either other button plays.
            Ui.Menu(fading, "Fading &Deck");
            Assert.True(fading.UseForGlobalFade);
            Assert.Equal(Resources.Fading, fading.Title);
            Ui.Click(first);
            Ui.Click(second);

            // One click on the fading button must put both playing buttons into FadingOut at once.
            // Only after both reach Stopped is the fading button expected to be red. The colours
            // are compared with ToArgb because Color equality also compares names, so a known Red
            // and the same value built from ARGB would differ.
            Ui.Click(fading);
            Assert.Equal(JingleState.FadingOut, first.State);
            Assert.Equal(JingleState.FadingOut, second.State);
            Ui.WaitUntil(() => first.State == JingleState.Stopped && second.State == JingleState.Stopped);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), fading.ButtonColor.ToArgb());
        }
    }

    [Fact]
    public void DetectIntroAndOutroSetsTheRangeFromTheFilesSilence()
    {
        using (MainForm form = Ui.Open())
        {
            // The asserted ranges, 1490 to 1510 and 2490 to 2510 ms, are 1500 and 2500 ms with 10
            // ms either way. Since 1.5 + 1 = 2.5, the end is expected at the sum of the first two
            // numbers given to Ui.Wav.
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("silence.wav", 1.5, 1, 1.5));
            Ui.Menu(button, "Detect Intro and Outro &Duration");
            // The positions are read only after StartPosition has left 0, not straight after the
            // menu call.
            Ui.WaitUntil(() => button.StartPosition > 0);
            Assert.InRange(button.StartPosition, 1490, 1510);
            Assert.InRange(button.EndPosition, 2490, 2510);
            // ClipDuration must be the formatted span between the two positions, here about 1000
            // ms, not the length of the whole file.
            Assert.Equal(DjController.FormatDuration(TimeSpan.FromMilliseconds(button.EndPosition - button.StartPosition)), button.ClipDuration);
        }
    }

    [Fact]
    public void TheTitleComesFromTheTagsOrTheFileName()
    {
        using (MainForm form = Ui.Open())
        {
            string path = Ui.Wav("tagged_clip.wav", 0, 0.5, 0);
            using (TagLib.File file = TagLib.File.Create(path))
            {
                // The true argument makes TagLib create an ID3v2 tag if the file has none. The tag
                // is given one performer, a title and an album, then saved before the file goes on
                // a button.
                TagLib.Tag tag = file.GetTag(TagLib.TagTypes.Id3v2, true);
                tag.Performers = new[] { "Ann" };
                tag.Title = "Song";
                tag.Album = "Disc";
                file.Save();
            }
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], path);
            // The expected order is album, title, artist, joined by " - ", which gives Disc - Song
            // - Ann.
            Ui.Menu(button, "Use Album - Title - Artist");
            Assert.Equal("Disc - Song - Ann", button.Title);
            Ui.Menu(button, "Use &Filename");
            // With the file name chosen, the title is expected without its extension and with the
            // underscore turned into a space: tagged_clip.wav gives tagged clip.
            Assert.Equal("tagged clip", button.Title);
        }
    }

    [Fact]
    public void CancellingThePathDialogLeavesTheCollectionUnchanged()
    {
        using (MainForm form = Ui.Open())
        {
            SoundButton button = Ui.Buttons(form)[0];
            // The deck panel is the first control of the first tab page. Its jingleOpenFileDialog
            // is given a file name, so a dialog that was cancelled still had a pick it could have
            // applied.
            JingleDeckPanel deck = (JingleDeckPanel)Ui.Tabs(form).TabPages[0].Controls[0];
            Ui.Field<OpenFileDialog>(deck, "jingleOpenFileDialog").FileName = Ui.Wav("picked.wav", 0, 1, 0);
            // The modified flag is cleared first. A false afterwards then shows that the cancelled
            // dialog changed nothing, rather than that the flag was never set.
            DjController.SetIsModified(false);
            Ui.Answer(DialogResult.Cancel);
            Ui.Menu(button, "&Path...");
            Assert.True(Ui.Answered);
            Assert.False(DjController.GetIsModified());
        }
    }

    [Fact]
    public void CopyThenPasteButtonGivesTheSameSettings()
    {
        using (MainForm form = Ui.Open())
        {
            // Several settings are moved off their defaults so that equal serializations show they
            // were carried over by copy and paste, not that both buttons were simply left at their
            // defaults.
            SoundButton source = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("copy.wav", 0, 1, 0), s =>
            {
                s["PlayMode"] = (int)JinglePlayType.Duck;
                s["Loop"] = true;
                s["Amplify"] = 80;
                s["ButtonColor"] = "Orange";
            });
            SoundButton target = Ui.Buttons(form)[1];
            Ui.Menu(source, "&Copy");
            Ui.Menu(target, "Paste &Button");
            // The whole serialized form of both buttons is compared, so every setting must match.
            Assert.Equal(source.Serialize(), target.Serialize());
        }
    }

    [Fact]
    public void StopClearsTheHighlightThatPlayingLeft()
    {
        using (MainForm form = Ui.Open())
        {
            DjController.SetHighlightPlaying(true);
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("highlight.wav", 0, 5, 0));
            // After two clicks the button is still expected to be highlighted, so the highlight
            // outlives the click that ends playing. Only Stop from the menu is expected to clear
            // it and set StatusIconIndex to -1.
            Ui.Click(button);
            Ui.Click(button);
            Assert.True(button.IsHighlighted);
            Ui.Menu(button, "St&op");
            Assert.False(button.IsHighlighted);
            Assert.Equal(-1, button.StatusIconIndex);
        }
    }

    [Fact]
    public void DraggingAButtonOntoAnotherMovesItsClip()
    {
        using (MainForm form = Ui.Open())
        {
            string clip = Ui.Wav("move.wav", 0, 1, 0);
            SoundButton source = Ui.Assign(Ui.Buttons(form)[0], clip);
            SoundButton target = Ui.Buttons(form)[5];
            // A DragEventArgs holding the source button, with Move both allowed and chosen, is
            // passed straight to the target's OnDragDrop. Afterwards the path and the title taken
            // from move.wav are expected on button 5 and no path on the source, so the drop is a
            // move, not a copy.
            DragEventArgs drop = new DragEventArgs(new DataObject(source), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
            Ui.Call(target, "OnDragDrop", drop);
            Assert.Equal(clip, target.Path);
            Assert.Equal("move", target.Title);
            Assert.Null(source.Path);
        }
    }
}
