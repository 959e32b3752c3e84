/*
 * Drives button playback end to end. Each test opens a fresh main window with Ui.Open and gives
 * buttons generated WAV clips by rewriting their serialized settings. It then clicks them and
 * checks the button's own state against what the audio engine reports for its player. Each click
 * pumps the message loop briefly, so asserts straight after it see the settled result, while fades
 * and natural endings are polled with Ui.WaitUntil. All tests share the DjController singleton and
 * its playlist, which Ui.Open clears, and they run one at a time.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AudioDjStudio;
using Jingle.Enums;
using Jingle.Properties;
using Xunit;

public class PlaybackTests
{
    /// <summary>
    /// The status of whatever player the button holds now; once a button stops, its PlayerID is -1,
    /// so tests that check a stopped player save the id first.
    /// </summary>
    private static enumPlayerStatus Engine(SoundButton button)
    {
        return DjController.GetInstance().GetAudioEngine().GetPlayerStatus(button.PlayerID);
    }

    /// <summary>
    /// Linear-scale buffer volume of the button's player, compared with 100f for full volume and
    /// with Settings.Default.DuckLevel when ducked.
    /// </summary>
    private static float Volume(SoundButton button)
    {
        return DjController.GetInstance().GetAudioEngine().StreamVolumeDirectSoundBufferGet(button.PlayerID, enumVolumeScales.SCALE_LINEAR);
    }

    [Fact]
    public void AClickPlaysAndASecondClickStops()
    {
        using (MainForm form = Ui.Open())
        {
            // Turned on after Ui.Open, so a redraw that touches the button from another thread
            // throws instead of passing unnoticed.
            Control.CheckForIllegalCrossThreadCalls = true;
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("click.wav", 0, 5, 0));
            List<Color> redrawn = new List<Color>();
            // Records the colour at each repaint request, so the test can see which colours were
            // drawn without reading pixels.
            button.Invalidated += (sender, e) => redrawn.Add(button.ButtonColor);
            Ui.Click(button);
            Assert.Equal(JingleState.Playing, button.State);
            Assert.Equal(enumPlayerStatus.SOUND_PLAYING, Engine(button));
            Assert.Equal(Resources.Playing, button.StatusText);
            // Cleared so only later repaints count; the wait passes once some redraw shows
            // IdleColor while the clip is still playing.
            redrawn.Clear();
            Ui.WaitUntil(() => redrawn.Contains(button.IdleColor));
            // Kept because the second click sets PlayerID to -1, and only the old id lets the
            // engine confirm that player stopped.
            short player = button.PlayerID;

            Ui.Click(button);
            Assert.Equal(JingleState.Stopped, button.State);
            Assert.Equal(-1, button.PlayerID);
            Assert.Equal(enumPlayerStatus.SOUND_STOPPED, DjController.GetInstance().GetAudioEngine().GetPlayerStatus(player));
            Assert.DoesNotContain(button, DjController.GetPlaylistItems().ToArray());

            redrawn.Clear();
            // Starts without a click; with the cross-thread check on, the PlayColor redraw must
            // arrive without raising an exception.
            button.PlayAsync();
            Ui.WaitUntil(() => redrawn.Contains(button.PlayColor));
        }
    }

    [Fact]
    public void AMiddleClickPausesAndTheNextClickResumes()
    {
        using (MainForm form = Ui.Open())
        {
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("pause.wav", 0, 5, 0));
            Ui.Click(button);
            // A middle click pauses a playing button, and a second middle click resumes it.
            Ui.MiddleClick(button);
            Assert.Equal(JingleState.Paused, button.State);
            Assert.Equal(enumPlayerStatus.SOUND_PAUSED, Engine(button));
            Assert.Equal(Resources.Paused, button.StatusText);

            Ui.MiddleClick(button);
            Assert.Equal(JingleState.Playing, button.State);
            Assert.Equal(enumPlayerStatus.SOUND_PLAYING, Engine(button));
        }
    }

    [Fact]
    public void SoloAndAutoStopStopTheOthersWhileMixLeavesThemPlaying()
    {
        using (MainForm form = Ui.Open())
        {
            string clip = Ui.Wav("solo.wav", 0, 10, 0);
            List<SoundButton> buttons = Ui.Buttons(form);
            SoundButton plain = Ui.Assign(buttons[0], clip);
            // Play modes go into the settings JSON as integer casts of JinglePlayType; all three
            // buttons share one clip.
            SoundButton mix = Ui.Assign(buttons[1], clip, s => s["PlayMode"] = (int)JinglePlayType.Mix);
            SoundButton solo = Ui.Assign(buttons[2], clip, s => s["PlayMode"] = (int)JinglePlayType.Solo);
            Ui.Click(plain);
            Ui.Click(mix);
            Assert.Equal(JingleState.Playing, plain.State);

            // Solo sends the plain button into a fade-out rather than an instant stop, and the Mix
            // button keeps playing.
            Ui.Click(solo);
            Assert.Equal(JingleState.Playing, solo.State);
            Assert.Equal(JingleState.Playing, mix.State);
            Assert.Equal(JingleState.FadingOut, plain.State);
            // Waits for the fade to end so the plain button can start again from Stopped.
            Ui.WaitUntil(() => plain.State == JingleState.Stopped);

            // With stop-others on, a plain click stops Solo at once, with no fade because Ui.Open
            // turned fade-out on stop off, yet Mix still survives.
            DjController.SetStopOthersOnPlay(true);
            Ui.Click(plain);
            Assert.Equal(JingleState.Playing, plain.State);
            Assert.Equal(JingleState.Stopped, solo.State);
            Assert.Equal(JingleState.Playing, mix.State);
        }
    }

    [Fact]
    public void DuckLowersTheOthersAndRestoresThemWhenItStops()
    {
        using (MainForm form = Ui.Open())
        {
            string clip = Ui.Wav("duck.wav", 0, 10, 0);
            SoundButton other = Ui.Assign(Ui.Buttons(form)[0], clip);
            // Duck mode is expected to lower the other playing button to
            // Settings.Default.DuckLevel and leave the ducking button at 100.
            SoundButton duck = Ui.Assign(Ui.Buttons(form)[1], clip, s => s["PlayMode"] = (int)JinglePlayType.Duck);
            Ui.Click(other);
            Ui.Click(duck);
            Assert.True(other.IsDucked);
            // The volume drops over time, so it is polled rather than asserted right after the
            // click.
            Ui.WaitUntil(() => Volume(other) == Settings.Default.DuckLevel);
            Assert.Equal(100f, Volume(duck));

            // Stopping the Duck button lifts the duck; the other button climbs back to 100 and
            // keeps playing.
            Ui.Click(duck);
            Assert.False(other.IsDucked);
            Ui.WaitUntil(() => Volume(other) == 100f);
            Assert.Equal(JingleState.Playing, other.State);
        }
    }

    [Fact]
    public void AClipThatEndsByItselfReturnsItsButtonToIdle()
    {
        using (MainForm form = Ui.Open())
        {
            // EndPosition is set so the clip ends well before its 5 s of audio; the test gives it
            // 2000 ms to stop on its own.
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("ends.wav", 0, 5, 0), s => s["EndPosition"] = 300);
            Ui.Click(button);
            Assert.Equal(JingleState.Playing, button.State);
            Ui.WaitUntil(() => button.State == JingleState.Stopped, 2000);
            Assert.Equal(-1, button.PlayerID);
            // After a natural end, the status text is cleared, and a further click starts the
            // button again.
            Assert.Equal(string.Empty, button.StatusText);

            Ui.Click(button);
            Assert.Equal(JingleState.Playing, button.State);
        }
    }

    [Fact]
    public void ALoopedClipPlaysOnPastItsEnd()
    {
        using (MainForm form = Ui.Open())
        {
            // A 0.2 s looped clip; pumping for 700 ms carries it past its end more than three
            // times, yet it must still be playing.
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("loop.wav", 0, 0.2, 0), s => s["Loop"] = true);
            Ui.Click(button);
            Ui.Pump(700);
            Assert.Equal(JingleState.Playing, button.State);
            Assert.Equal(enumPlayerStatus.SOUND_PLAYING, Engine(button));
        }
    }

    [Fact]
    public void FadesFollowTheControllerOrTheButtonsOwnOverride()
    {
        using (MainForm form = Ui.Open())
        {
            string clip = Ui.Wav("fade.wav", 0, 5, 0);
            // This button's own fade-in override applies even though the controller's fade-in on
            // play is off, so the volume starts below 100 and rises to it.
            SoundButton fadeIn = Ui.Assign(Ui.Buttons(form)[0], clip, s =>
            {
                s["FadeInOverride"] = true;
                s["FadeInOverrideDuration"] = 5;
            });
            Ui.Click(fadeIn);
            Assert.True(Volume(fadeIn) < 100f);
            Ui.WaitUntil(() => Volume(fadeIn) == 100f);

            // A fade-out override makes the second click fade instead of stop, showing
            // Resources.Fading until the button reaches Stopped.
            SoundButton fadeOut = Ui.Assign(Ui.Buttons(form)[1], clip, s =>
            {
                s["FadeOutOverride"] = true;
                s["FadeOutOverrideDuration"] = 2;
            });
            Ui.Click(fadeOut);
            short player = fadeOut.PlayerID;
            Ui.Click(fadeOut);
            Assert.Equal(JingleState.FadingOut, fadeOut.State);
            Assert.Equal(Resources.Fading, fadeOut.StatusText);
            Ui.WaitUntil(() => fadeOut.State == JingleState.Stopped);
            Assert.Equal(enumPlayerStatus.SOUND_STOPPED, DjController.GetInstance().GetAudioEngine().GetPlayerStatus(player));

            // fadeIn has no fade-out override, so the controller's fade-out on stop and its time
            // now apply when it is clicked while still playing.
            DjController.SetFadeOutOnStop(true);
            DjController.SetFadeOutTime(2);
            Ui.Click(fadeIn);
            Assert.Equal(JingleState.FadingOut, fadeIn.State);
            Ui.WaitUntil(() => fadeIn.State == JingleState.Stopped);
        }
    }

    [Fact]
    public void AMissingFileIsReportedAndItsButtonStaysIdle()
    {
        using (MainForm form = Ui.Open())
        {
            // The path does not exist; an OK answer is queued first so the report dialog raised
            // during the click is closed from its own message loop and the click can return.
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], "/nonexistent/gone.wav");
            Ui.Answer(DialogResult.OK);
            Ui.Click(button);
            Assert.Equal(JingleState.Stopped, button.State);
            Assert.DoesNotContain(button, DjController.GetPlaylistItems().ToArray());
        }
    }

    [Fact]
    public void WhenAllEightPlayersAreBusyANinthButtonDoesNotStart()
    {
        using (MainForm form = Ui.Open())
        {
            string clip = Ui.Wav("busy.wav", 0, 10, 0);
            List<SoundButton> buttons = Ui.Buttons(form);
            // Nine clicks; the first eight must play, while the ninth must stay Stopped and out of
            // the playlist.
            for (int i = 0; i < 9; i++)
            {
                Ui.Click(Ui.Assign(buttons[i], clip));
            }
            Assert.All(buttons.GetRange(0, 8), b => Assert.Equal(JingleState.Playing, b.State));
            Assert.Equal(JingleState.Stopped, buttons[8].State);
            Assert.DoesNotContain(buttons[8], DjController.GetPlaylistItems().ToArray());
        }
    }
}
