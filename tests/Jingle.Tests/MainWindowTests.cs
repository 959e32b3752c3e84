/*
 * Tests the main window and the features around it: saving and opening a collection, the prompt on
 * close, and the files dialog with its counts, export and relink. They also cover moving tabs and
 * switching them by dragging, shortcuts, the licence calls, renaming a tab, fader mode and the
 * about box. Tests that need files make them under a jingle-tests folder in the temp directory,
 * and Folder empties that folder for each use. Most tests open their own MainForm in a using block
 * and read results from the buttons, the tab control and DjController.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AudioDjStudio;
using Jingle.Enums;
using Xunit;

public class MainWindowTests
{
    /// <summary>
    /// Returns temp/jingle-tests/name as an empty folder. An existing folder is deleted with all
    /// its contents and then created again; CreateDirectory also makes jingle-tests if it is
    /// missing.
    /// </summary>
    private static string Folder(string name)
    {
        string folder = Path.Combine(Path.GetTempPath(), "jingle-tests", name);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void SavingThenOpeningRestoresTheButtonsAndTabNames()
    {
        string clip = Ui.Wav("saved.wav", 0, 2.5, 0);
        // The collection is saved from one MainForm and opened in a second one, so the restored
        // values must come from the file.
        string collection = Path.Combine(Folder("collection"), "show.jingles");
        using (MainForm form = Ui.Open())
        {
            Ui.Assign(Ui.Buttons(form, 0)[0], clip, s =>
            {
                s["Title"] = "Opener";
                s["ButtonColor"] = "Orange";
                s["TextColor"] = "Navy";
                s["PlayMode"] = (int)JinglePlayType.Mix;
            });
            // A path that does not exist is saved on purpose. After opening, that button must be
            // marked Missing with status icon 0.
            Ui.Assign(Ui.Buttons(form, 1)[3], "/nonexistent/lost.wav");
            Ui.Tabs(form).TabPages[1].Text = "Intros";
            form.SaveCollection(collection);
        }
        using (MainForm form = Ui.Open())
        {
            form.OpenCollection(collection);
            SoundButton opener = Ui.Buttons(form, 0)[0];
            Assert.Equal("Opener", opener.Title);
            Assert.Equal(clip, opener.Path);
            Assert.Equal(System.Drawing.Color.Orange.ToArgb(), opener.ButtonColor.ToArgb());
            Assert.Equal(System.Drawing.Color.Navy.ToArgb(), opener.TextColor.ToArgb());
            Assert.Equal(JinglePlayType.Mix, opener.PlayMode);
            // ClipDuration is expected in whole seconds: 00:00:02 for the clip made with 2.5 as
            // its middle number, not rounded up to 00:00:03.
            Assert.Equal("00:00:02", opener.ClipDuration);
            Assert.Equal("Intros", Ui.Tabs(form).TabPages[1].Text);
            Assert.Equal(JingleStatus.Missing, Ui.Buttons(form, 1)[3].Status);
            Assert.Equal(0, Ui.Buttons(form, 1)[3].StatusIconIndex);
            // A button that was never assigned stays without a path. Opening a collection leaves
            // it unmodified and puts its path in CollectionPath and in the window title.
            Assert.Null(Ui.Buttons(form, 0)[1].Path);
            Assert.False(DjController.GetIsModified());
            Assert.Equal(collection, form.CollectionPath);
            Assert.Contains(collection, form.Text);
        }
    }

    [Fact]
    public void ClosingWithUnsavedChangesAsksFirst()
    {
        using (MainForm form = Ui.Open())
        {
            DjController.SetIsModified(true);
            // With changes marked as unsaved, a Cancel answer must keep the form open. A No answer
            // must let it close, which leaves the form disposed or at least hidden.
            Ui.Answer(DialogResult.Cancel);
            form.Close();
            Assert.True(form.Visible);
            Ui.Answer(DialogResult.No);
            form.Close();
            Assert.True(form.IsDisposed || !form.Visible);
        }
    }

    /// <summary>
    /// Puts three paths on buttons and saves the collection in collectionFolder before opening
    /// FileCopyForm. kept and copied, on tab 0, are files that the tests read later; missing, on
    /// tab 1, is only a path that nothing writes. The out values let each test compare against the
    /// same paths.
    /// </summary>
    private static FileCopyForm OpenFiles(MainForm form, string collectionFolder, out string kept, out string copied, out string missing)
    {
        kept = Ui.Wav("kept.wav", 0, 0.5, 0);
        copied = Ui.Wav("copied.wav", 0, 1, 0);
        missing = Path.Combine(collectionFolder, "missing.wav");
        Ui.Assign(Ui.Buttons(form, 0)[0], kept);
        Ui.Assign(Ui.Buttons(form, 0)[1], copied);
        Ui.Assign(Ui.Buttons(form, 1)[0], missing);
        form.SaveCollection(Path.Combine(collectionFolder, "files.jingles"));
        FileCopyForm files = new FileCopyForm();
        files.Show(form);
        Ui.Pump(300);
        return files;
    }

    [Fact]
    public void TheFilesDialogShowsTheCollectionsFilesMissingFilesAndSize()
    {
        using (MainForm form = Ui.Open())
        using (FileCopyForm files = OpenFiles(form, Folder("info"), out string kept, out string copied, out string missing))
        {
            // The expected counts, 2 and 1, are the two existing files and the missing one. The
            // size text is built from the byte total of the two existing files, divided by 1024
            // cubed and by 1024 squared. For example, 1,048,576 bytes gives 0.0009765625 and 1.
            Assert.Equal("2", Ui.Field<TextBox>(files, "primaryInfoTextBox").Text);
            Assert.Equal("1", Ui.Field<TextBox>(files, "secondaryInfoTextBox").Text);
            long bytes = new FileInfo(kept).Length + new FileInfo(copied).Length;
            string size = (bytes / Math.Pow(1024, 3)).ToString(StringTable.oh(-2068236657)) + StringTable.oh(-2068228361)
                + (bytes / Math.Pow(1024, 2)).ToString(StringTable.oh(-2068243697)) + StringTable.oh(-2068228381);
            Assert.Equal(size, Ui.Field<TextBox>(files, "sizeTextBox").Text);
            // Only .wav files are in the collection, so the grouped box is expected to read just
            // .wav.
            Assert.Equal(".wav", Ui.Field<TextBox>(files, "groupedKeysTextBox").Text);
            // The missing file is expected in the list as its tab's name, the word missing and its
            // full path, joined by the same StringTable.oh value.
            Assert.Contains(Ui.Tabs(form).TabPages[1].Text + StringTable.oh(-2068239339) + "missing" + StringTable.oh(-2068239339) + missing,
                Ui.Field<ListBox>(files, "remainingKeysListBox").Items.Cast<string>());
        }
    }

    [Fact]
    public void ExportCopiesTheCollectionAndEachTabsFilesAndKeepsFilesAlreadyThere()
    {
        string target = Folder("export");
        // Deck_1 already holds a kept.wav with other content. The later check that it still reads
        // already here shows that export keeps files that are already there instead of overwriting
        // them.
        Directory.CreateDirectory(Path.Combine(target, "Deck_1"));
        File.WriteAllText(Path.Combine(target, "Deck_1", "kept.wav"), "already here");
        using (MainForm form = Ui.Open())
        using (FileCopyForm files = OpenFiles(form, Folder("exported"), out string kept, out string copied, out string missing))
        {
            // With cross-thread checks on, any control touched from a thread other than its own
            // throws, so a cross-thread update fails the test instead of passing by chance.
            Control.CheckForIllegalCrossThreadCalls = true;
            Ui.Field<TextBox>(files, "exportFolderTextBox").Text = target;
            Ui.Answer(DialogResult.Yes);
            // Yes and then OK are given before the click. The test then waits until Ui.Answered is
            // true and no modal form is open.
            Ui.Answer(DialogResult.OK);
            Ui.Field<DialogButton>(files, "exportButton").PerformClick();
            Ui.WaitUntil(() => Ui.Answered && !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
            // The collection file is expected at the export root, and the files of tab 0 are
            // expected in Deck_1. The third tab holds no files, so no Deck_3 folder is expected.
            Assert.True(File.Exists(Path.Combine(target, "files.jingles")));
            Assert.Equal(File.ReadAllBytes(copied), File.ReadAllBytes(Path.Combine(target, "Deck_1", "copied.wav")));
            Assert.Equal("already here", File.ReadAllText(Path.Combine(target, "Deck_1", "kept.wav")));
            Assert.False(Directory.Exists(Path.Combine(target, "Deck_3")));
        }
    }

    [Fact]
    public void RelinkFindsMovedFilesInAFolder()
    {
        string moved = Folder("moved");
        using (MainForm form = Ui.Open())
        using (FileCopyForm files = OpenFiles(form, Folder("relink"), out string kept, out string copied, out string missing))
        {
            Control.CheckForIllegalCrossThreadCalls = true;
            // The file is placed in a subfolder of the folder given, so relinking must search
            // below that folder and not only in it. The content of kept is copied under the name
            // missing.wav.
            Directory.CreateDirectory(Path.Combine(moved, "sub"));
            string found = Path.Combine(moved, "sub", "missing.wav");
            File.Copy(kept, found);
            Ui.Field<TextBox>(files, "relinkFolderTextBox").Text = moved;
            Ui.Answer(DialogResult.OK);
            Ui.Field<DialogButton>(files, "relinkButton").PerformClick();
            Ui.WaitUntil(() => Ui.Answered && !Application.OpenForms.Cast<Form>().Any(f => f.Modal));
            // After relinking, the first count goes from 2 to 3. The tab 1 button is expected to
            // point at the found file with Normal status, the kept button keeps its path, and the
            // collection counts as modified.
            Ui.WaitUntil(() => Ui.Field<TextBox>(files, "primaryInfoTextBox").Text == "3");
            SoundButton relinked = Ui.Buttons(form, 1)[0];
            Assert.Equal(found, relinked.Path);
            Assert.Equal(JingleStatus.Normal, relinked.Status);
            Assert.Equal(kept, Ui.Buttons(form, 0)[0].Path);
            Assert.True(DjController.GetIsModified());
        }
    }

    /// <summary>
    /// Moves the real mouse cursor to the middle of a tab's header in screen coordinates. For
    /// example, a header at X 10 with width 80 gives X 50. The events passed below carry 0, 0, so
    /// the tab has to be found from Cursor.Position.
    /// </summary>
    private static void PointAt(TabControl tabs, int tab)
    {
        System.Drawing.Rectangle header = tabs.GetTabRect(tab);
        Cursor.Position = tabs.PointToScreen(new System.Drawing.Point(header.X + header.Width / 2, header.Y + header.Height / 2));
    }

    [Fact]
    public void ARightDraggedTabMovesAndADraggedButtonSwitchesTabs()
    {
        using (MainForm form = Ui.Open())
        {
            TabControl tabs = Ui.Tabs(form);
            TabPage first = tabs.TabPages[0];
            PointAt(tabs, 0);
            // A right-button mouse down over tab 0, followed by a drop over tab 2, moves the first
            // page to index 2. Each page's Tag is then expected to hold its new index, and the
            // move counts as a change to the collection.
            Ui.Call(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            PointAt(tabs, 2);
            Ui.Call(tabs, "OnDragDrop", new DragEventArgs(new DataObject(first), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Same(first, tabs.TabPages[2]);
            Assert.Equal(2, first.Tag);
            Assert.Equal(0, tabs.TabPages[0].Tag);
            Assert.True(DjController.GetIsModified());

            PointAt(tabs, 4);
            // Dragging a button over tab 4 is expected to select that tab, with Move allowed but
            // None as the effect passed.
            Ui.Call(tabs, "OnDragOver", new DragEventArgs(new DataObject(Ui.Buttons(form, 2)[0]), 0, 0, 0, DragDropEffects.Move, DragDropEffects.None));
            Assert.Equal(4, tabs.SelectedIndex);
        }
    }

    private static bool Key(MainForm form, Keys key)
    {
        // Calls the form's protected ProcessCmdKey with an empty Message and returns whether the
        // form handled the key.
        return (bool)Ui.Call(form, "ProcessCmdKey", new Message(), key);
    }

    [Fact]
    public void AShortcutPlaysItsButtonOnTheSelectedTab()
    {
        using (MainForm form = Ui.Open())
        {
            string clip = Ui.Wav("shortcut.wav", 0, 5, 0);
            SoundButton selected = Ui.Assign(Ui.Buttons(form, 0)[2], clip, s => s["Shortcut"] = (int)Keys.F5);
            SoundButton hidden = Ui.Assign(Ui.Buttons(form, 1)[2], clip, s => s["Shortcut"] = (int)Keys.F6);
            // F5 belongs to a button on the selected tab 0, so it is handled and plays that
            // button. F6 belongs to a button on tab 1, which is not selected, so it is not handled
            // and that button stays stopped.
            Assert.True(Key(form, Keys.F5));
            Assert.Equal(JingleState.Playing, selected.State);
            Assert.False(Key(form, Keys.F6));
            Assert.Equal(JingleState.Stopped, hidden.State);
        }
    }

    [Fact]
    public void TheLicenceCallsReportNoLicence()
    {
        // No licence is loaded, so the user and the owner read empty and the evaluation and
        // deactivation calls give false. The machine code must not be empty and must be the same
        // on each call.
        Assert.Equal(string.Empty, DjController.GetRegisteredUser());
        Assert.Equal(string.Empty, DjController.GetLicenseOwner());
        Assert.False(DjController.IsEvaluationLicense());
        Assert.False(DjController.ValidateAndDeactivate());
        Assert.False(string.IsNullOrEmpty(DjController.GetMachineCode()));
        Assert.Equal(DjController.GetMachineCode(), DjController.GetMachineCode());
    }

    [Fact]
    public void RenamingATabTakesTheNameOnlyOnOk()
    {
        using (MainForm form = Ui.Open())
        {
            string before = Ui.Tabs(form).SelectedTab.Text;
            // The first answer edits the dialog's only TextBox and then cancels, and the tab keeps
            // its name. Only the second answer, with OK, renames the tab to Intros.
            Ui.Answer(dialog =>
            {
                dialog.Controls.OfType<TextBox>().Single().Text = "Cancelled";
                dialog.DialogResult = DialogResult.Cancel;
            });
            Ui.MainMenu(form, "&Rename...");
            Assert.Equal(before, Ui.Tabs(form).SelectedTab.Text);
            Ui.Answer(dialog =>
            {
                dialog.Controls.OfType<TextBox>().Single().Text = "Intros";
                dialog.DialogResult = DialogResult.OK;
            });
            Ui.MainMenu(form, "&Rename...");
            Assert.Equal("Intros", Ui.Tabs(form).SelectedTab.Text);
        }
    }

    [Fact]
    public void FaderModeQueuesClickedButtonsOnTheEnginesPlaylist()
    {
        using (MainForm form = Ui.Open())
        {
            AudioDjStudio.AudioDjStudio engine = DjController.GetInstance().GetAudioEngine();
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("fader.wav", 0, 5, 0));
            // With fader mode on, a clicked button must play on the engine's player 0 and record
            // PlayerID 0. Choosing the menu item again turns fader mode off and must stop that
            // player.
            Ui.MainMenu(form, "&Fader Mode");
            Assert.True(DjController.GetIsFaderActive());
            Ui.Click(button);
            Assert.Equal(enumPlayerStatus.SOUND_PLAYING, engine.GetPlayerStatus(0));
            Assert.Equal(0, button.PlayerID);

            Ui.MainMenu(form, "&Fader Mode");
            Assert.False(DjController.GetIsFaderActive());
            Assert.Equal(enumPlayerStatus.SOUND_STOPPED, engine.GetPlayerStatus(0));
        }
    }

    [Fact]
    public void AboutShowsTheInfoPanel()
    {
        using (MainForm form = Ui.Open())
        {
            bool shown = false;
            // shown is set inside the answer, from whether the dialog holds an InfoPanel. It is
            // read only after the menu call returns.
            Ui.Answer(dialog =>
            {
                shown = dialog.Controls.OfType<InfoPanel>().Any();
                dialog.DialogResult = DialogResult.OK;
            });
            Ui.MainMenu(form, "&About");
            Assert.True(shown);
        }
    }
}
