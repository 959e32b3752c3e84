/*
 * Tests two dialogs. The properties dialog of a sound button must apply an edit only on OK.
 * RecorderForm must record to a file, stop, and show the chosen MP3 bitrate again when it is
 * opened a second time. The bitrate test restores the saved setting afterwards, so it leaves the
 * stored settings as it found them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jingle.Properties;
using NAudio.Wave;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Builds the answer for the properties dialog. It takes the dialog's only PropertyGrid, sets
    /// the title of its ButtonSettings and turns Loop on, then clicks the DialogButton whose text
    /// matches button. Each test calls it before the menu item that opens the dialog.
    /// </summary>
    private static void Edit(string title, string button)
    {
        Ui.Answer(dialog =>
        {
            ButtonSettings settings = (ButtonSettings)dialog.Controls.OfType<PropertyGrid>().Single().SelectedObject;
            settings.Title = title;
            settings.Loop = true;
            dialog.Controls.OfType<DialogButton>().Single(b => b.Text == button).PerformClick();
        });
    }

    [Fact]
    public void ThePropertiesDialogAppliesAnEditOnOkOnly()
    {
        using (MainForm form = Ui.Open())
        {
            SoundButton button = Ui.Assign(Ui.Buttons(form)[0], Ui.Wav("props.wav", 0, 1, 0));
            // The serialized button is kept from before the edit, so the cancelled edit can be
            // shown to change nothing at all, not just the title.
            string before = button.Serialize();
            Edit("Cancelled", "Cancel");
            Ui.Menu(button, "&Properties");
            Assert.Equal(before, button.Serialize());

            Edit("Edited", "OK");
            Ui.Menu(button, "&Properties");
            Assert.Equal("Edited", button.Title);
            Assert.True(button.Loop);
        }
    }

    [Fact]
    public void TheRecorderRecordsToAFileAndStops()
    {
        // The path ends in .mp3, yet the recording is read back below with NAudio's
        // WaveFileReader, so the test expects WAV data under that name.
        string path = Path.Combine(Path.GetTempPath(), "jingle-tests", "recording.mp3");
        // Any recording left from an earlier run is removed, so the length checked below comes
        // from this run.
        File.Delete(path);
        using (MainForm form = Ui.Open())
        using (RecorderForm recorder = new RecorderForm())
        {
            recorder.Show(form);
            Ui.Pump();
            Ui.Field<TextBox>(recorder, "textBoxFilepath").Text = path;
            Ui.Field<Button>(recorder, "buttonStartRecording").PerformClick();
            Ui.Pump(500);
            // While recording, Start is expected to be disabled, and the recorder is expected to
            // be set to a constant MP3 bitrate of 160.
            Assert.False(Ui.Field<Button>(recorder, "buttonStartRecording").Enabled);
            Assert.Equal(160, Ui.Field<AudioSoundRecorder.AudioSoundRecorder>(recorder, "audioSoundRecorder1").EncodeMp3CBR);
            Ui.Field<Button>(recorder, "buttonStopRecording").PerformClick();
            Ui.Pump();
            Assert.True(Ui.Field<Button>(recorder, "buttonStartRecording").Enabled);
            using (WaveFileReader recording = new WaveFileReader(path))
            {
                // Any recording of at least 200 ms passes; no exact length is required.
                Assert.True(recording.TotalTime.TotalMilliseconds >= 200);
            }
        }
    }

    [Fact]
    public void TheChosenBitrateIsThereAgainWhenTheRecorderReopens()
    {
        // The saved bitrate is read first and written back and saved in finally, even when an
        // assert fails.
        string saved = Settings.Default.AudioRecMp3CBRBitrate;
        try
        {
            using (MainForm form = Ui.Open())
            {
                using (RecorderForm recorder = new RecorderForm())
                {
                    recorder.Show(form);
                    Ui.Pump();
                    // Index 16 of the bitrate list is expected to read 320 Kbps (Studio Quality)
                    // in a new RecorderForm. The choice must therefore be stored when the first
                    // form closes.
                    Ui.Field<ComboBox>(recorder, "comboBoxMp3CbrBitrate").SelectedIndex = 16;
                    recorder.Close();
                }
                using (RecorderForm recorder = new RecorderForm())
                {
                    recorder.Show(form);
                    Ui.Pump();
                    Assert.Equal("320 Kbps (Studio Quality)", Ui.Field<ComboBox>(recorder, "comboBoxMp3CbrBitrate").Text);
                }
            }
        }
        finally
        {
            Settings.Default.AudioRecMp3CBRBitrate = saved;
            Settings.Default.Save();
        }
    }
}
