using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jingle.Properties;
using NAudio.Wave;
using Xunit;

public class DialogTests
{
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

    private static T Control<T>(RecorderForm recorder, string name) where T : Control
    {
        return Ui.Field<T>(recorder, name);
    }

    [Fact]
    public void TheRecorderRecordsToAFileAndStops()
    {
        string path = Path.Combine(Path.GetTempPath(), "jingle-tests", "recording.mp3");
        File.Delete(path);
        using (MainForm form = Ui.Open())
        using (RecorderForm recorder = new RecorderForm())
        {
            recorder.Show(form);
            Ui.Pump();
            Control<TextBox>(recorder, "textBoxFilepath").Text = path;
            Control<Button>(recorder, "buttonStartRecording").PerformClick();
            Ui.Pump(500);
            Assert.False(Control<Button>(recorder, "buttonStartRecording").Enabled);
            Assert.Equal(160, Ui.Field<AudioSoundRecorder.AudioSoundRecorder>(recorder, "audioSoundRecorder1").EncodeMp3CBR);
            Control<Button>(recorder, "buttonStopRecording").PerformClick();
            Ui.Pump();
            Assert.True(Control<Button>(recorder, "buttonStartRecording").Enabled);
            using (WaveFileReader recording = new WaveFileReader(path))
            {
                Assert.True(recording.TotalTime.TotalMilliseconds >= 200);
            }
        }
    }

    [Fact]
    public void TheChosenBitrateIsThereAgainWhenTheRecorderReopens()
    {
        string saved = Settings.Default.AudioRecMp3CBRBitrate;
        try
        {
            using (MainForm form = Ui.Open())
            {
                using (RecorderForm recorder = new RecorderForm())
                {
                    recorder.Show(form);
                    Ui.Pump();
                    Control<ComboBox>(recorder, "comboBoxMp3CbrBitrate").SelectedIndex = 16;
                    recorder.Close();
                }
                using (RecorderForm recorder = new RecorderForm())
                {
                    recorder.Show(form);
                    Ui.Pump();
                    Assert.Equal("320 Kbps (Studio Quality)", Control<ComboBox>(recorder, "comboBoxMp3CbrBitrate").Text);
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
