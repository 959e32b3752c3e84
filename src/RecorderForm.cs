/*
 * Drives an audio recorder control from a form. On load it fills the input device, channel, record
 * format and MP3 bitrate lists, sets up two vertical peak bars, and then restores the last saved
 * choices. Picking a device asks the recorder to switch to it and rebuilds the channel and format
 * lists; picking a channel makes it that device's default. Start always records MP3 at a constant
 * bitrate to the chosen path, while recorder events update the peak bars, a byte counter and the
 * Start button. The choices are saved to application settings when the form closes.
 */
using AudioSoundRecorder;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public sealed partial class RecorderForm : Form
{
    /// <summary>
    /// Index of the device the recorder last accepted; it is put back in the list when a switch
    /// fails, and UpdateChannel reads channels for it.
    /// </summary>
    private short _currInputDeviceSelected = 0;
    /// <summary>
    /// Channel index within the current device, kept in step with comboBoxChannel.
    /// </summary>
    private short _currInputDeviceChannelSelected;
    /// <summary>
    /// Handles returned by GraphicBarsManager.Create for the left and right peak bars; the VU meter
    /// handler writes peak values to them.
    /// </summary>
    private IntPtr _hLeftBarPeak;
    private IntPtr _hRightBarPeak;
    private string _outputPath = string.Empty;

    public RecorderForm()
    {
        InitializeComponent();
    }

    private void RecorderForm_Load(object sender, EventArgs e)
    {
        audioSoundRecorder1.InitRecorder(0, -1);

        short deviceCount = audioSoundRecorder1.GetInputDevicesCount();
        for (short i = 0; i < deviceCount; i++)
        {
            string desc = audioSoundRecorder1.GetInputDeviceDesc(i);
            comboBoxInputDevice.Items.Add(desc);
        }

        _currInputDeviceSelected = 0;
        // The index changes from -1 to 0, so this raises ComboBoxInputDevice_SelectedIndexChanged,
        // which switches the recorder to device 0 and fills the channel and format lists.
        comboBoxInputDevice.SelectedIndex = _currInputDeviceSelected;

        UpdateChannel();

        comboBoxMp3CbrBitrate.Items.AddRange(new object[] {
            "8 Kbps (Phone Quality)",
            "16 Kbps (Phone Quality)",
            "24 Kbps (Mid Quality)",
            "32 Kbps (TV Quality)",
            "40 Kbps (TV Quality)",
            "48 Kbps (Radio Quality)",
            "56 Kbps (Radio Quality)",
            "64 Kbps (Radio Quality)",
            "80 Kbps (Radio Quality)",
            "96 Kbps (TV Quality)",
            "112 Kbps (TV Quality)",
            "128 Kbps (CD Quality)",
            "144 Kbps (CD Quality)",
            "160 Kbps (CD Quality)",
            "192 Kbps (Studio Quality)",
            "256 Kbps (Studio Quality)",
            "320 Kbps (Studio Quality)"});
        // Index 13 is the fourteenth entry, "160 Kbps (CD Quality)". It stays selected until saved
        // preferences replace it.
        comboBoxMp3CbrBitrate.SelectedIndex = 13;

        audioSoundRecorder1.DisplayVUMeter.Create(IntPtr.Zero);

        // Creates the bar for the highest volume among all recorded samples

        _hLeftBarPeak = CreateGraphicBar(labelLeftColor);
        _hRightBarPeak = CreateGraphicBar(labelRightColor);

        // Runs last, after every list is filled, so the saved indexes point into populated lists.
        LoadPreferences();
    }

    /// <summary>
    /// Updates the Channel and the record format Comboboxes
    /// </summary>
    private void UpdateChannel()
    {
        comboBoxChannel.Items.Clear();

        // Adds the channel names in the combo box
        short device = _currInputDeviceSelected;

        short channelCount = audioSoundRecorder1.GetInputDeviceChannelsCount(device);
        for (short i = 0; i < channelCount; i++)
        {
            string desc = audioSoundRecorder1.GetInputDeviceChannelDesc(device, i);
            comboBoxChannel.Items.Add(desc);
        }

        _currInputDeviceChannelSelected = audioSoundRecorder1.GetInputDeviceChannelDefault(_currInputDeviceSelected);
        // Setting the index raises ComboBoxChannel_SelectedIndexChanged, which writes the same
        // channel back as the device default.
        comboBoxChannel.SelectedIndex = _currInputDeviceChannelSelected;

        // Adds the record formats supported by the selected device, up to 48 kHz
        short selectedDevice = (short)comboBoxInputDevice.SelectedIndex;
        // The device here comes from the list rather than the field; both hold the same index when
        // the device handler calls this method.
        short formatCount = audioSoundRecorder1.GetSupportedRecordFormatsCount(selectedDevice);
        comboBoxWavFormat.Items.Clear();
        if (formatCount > 0)
        {
            comboBoxWavFormat.Enabled = true;
            for (short i = 0; i < formatCount; i++)
            {
                string formatDesc = audioSoundRecorder1.GetSupportedRecordFormatDesc(selectedDevice, i);
                // A description is listed only if its first six characters parse as a number no
                // greater than 48000, so the list can hold fewer entries than formatCount.
                if (Convert.ToInt32(formatDesc.Substring(0, 6)) <= 48000)
                {
                    comboBoxWavFormat.Items.Add(formatDesc);
                }
            }
        }
        else
        {
            // The placeholder keeps index 0 valid for the assignment below while the list is
            // disabled.
            comboBoxWavFormat.Items.Add("No record formats available");
            comboBoxWavFormat.Enabled = false;
        }
        comboBoxWavFormat.SelectedIndex = 0;
    }

    private void ComboBoxInputDevice_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Calls this function to set the new input device just before starting a recording

        if (audioSoundRecorder1.RecorderChangeInputDevice((short)comboBoxInputDevice.SelectedIndex) ==
            enumErrorCodes.NOERROR)
        {
            // The form's state changes only after the recorder accepts the device. On failure the
            // old index is put back, which raises this handler again for the previous device.
            _currInputDeviceSelected = (short)comboBoxInputDevice.SelectedIndex;
            UpdateChannel();
        }
        else
        {
            MessageBox.Show("Cannot change input device.");
            comboBoxInputDevice.SelectedIndex = _currInputDeviceSelected;
        }
    }

    private void ComboBoxChannel_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The chosen channel becomes the device's default channel in the recorder.
        _currInputDeviceChannelSelected = (short)comboBoxChannel.SelectedIndex;
        audioSoundRecorder1.SetInputDeviceChannelDefault(_currInputDeviceSelected,
                                                             _currInputDeviceChannelSelected);
    }

    private void AudioSoundRecorder1_VUMeterValueChange(object sender, VUMeterValueChangeEventArgs e)
    {
        // Determines the gauge value based on the element type and current audio samples
        audioSoundRecorder1.GraphicBarsManager.SetValue(_hLeftBarPeak, e.nPeakLeft);
        audioSoundRecorder1.GraphicBarsManager.SetValue(_hRightBarPeak, e.nPeakRight);
    }

    private void ButtonStartRecording_Click(object sender, EventArgs e)
    {
        // Starts a recording with the chosen format and the specified file path
        toolStripStatusLabel1.Text = "Recording...";
        audioSoundRecorder1.EncodeFormatForRecording = enumEncodingFormats.ENCODING_FORMAT_MP3;
        audioSoundRecorder1.EncodeMp3Mode = enumMp3EncodeModes.MP3_ENCODE_CBR;
        // The bitrate is the number that each listed item begins with, e.g. "160 Kbps (CD Quality)".
        audioSoundRecorder1.EncodeMp3CBR = Convert.ToInt32(comboBoxMp3CbrBitrate.Text.Split(' ')[0]);

        // Position in the format list as filtered by UpdateChannel, passed to RecorderStart as the
        // format.
        short format = (short)comboBoxWavFormat.SelectedIndex;

        _outputPath = textBoxFilepath.Text;
        // If the text box is empty the file dialog opens, and nothing starts if no file is chosen.
        // A typed path that already exists needs confirmation before it is overwritten.
        if (_outputPath.Length == 0)
        {
            SelectOutputFile();
            if (_outputPath.Length == 0)
            {
                return;
            }
        }
        else if (File.Exists(_outputPath) &&
                 MessageBox.Show("The selected file already exists. Overwrite it?", "Confirm",
                     MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
        {
            return;
        }

        // Failure comes back as an error code, and its enum name is shown to the user. The button
        // state changes only through the RecordingStarted and RecordingStopped events.
        enumErrorCodes result = audioSoundRecorder1.RecorderStart(format, _outputPath);
        if (result != enumErrorCodes.NOERROR)
        {
            MessageBox.Show(result.ToString(), "Unable to start recording");
        }
    }

    private void ButtonSelectFilepath_Click(object sender, EventArgs e)
    {
        SelectOutputFile();
    }

    private void SelectOutputFile()
    {
        // Shows the save file dialog
        SaveFileDialog1.Filter = "MP4 (*.m4a)|*.m4a|MP3 (*.mp3)|*.mp3|WAV (*.wav)|*.wav|All files (*.*)|*.* ";
        SaveFileDialog1.ShowDialog();
        // FileName is read whichever button closes the dialog, so Start treats an empty result as
        // no file chosen.
        _outputPath = SaveFileDialog1.FileName;
        textBoxFilepath.Text = _outputPath;
    }

    private void ButtonStopRecording_Click(object sender, EventArgs e)
    {
        // Stop the recording
        audioSoundRecorder1.RecorderStop();
    }

    private void AudioSoundRecorder1_RecordingSize(object sender, RecordingSizeEventArgs e)
    {
        // nDataSize from the recorder's RecordingSize event is shown as a byte count.
        toolStripStatusLabel1.Text = "Recorded bytes: " + e.nDataSize.ToString();
    }

    private void AudioSoundRecorder1_RecordingStarted(object sender, EventArgs e)
    {
        // Disabling Start stops a second RecorderStart during a recording, and the red back colour
        // marks the recording.
        buttonStartRecording.Enabled = false;
        buttonStartRecording.BackColor = Color.Red;
    }

    private void AudioSoundRecorder1_RecordingStopped(object sender, RecordingStoppedEventArgs e)
    {
        buttonStartRecording.Enabled = true;
        // Copying the Stop button's back colour gives Start its normal look again.
        buttonStartRecording.BackColor = buttonStopRecording.BackColor;
    }

    private void RecorderForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        SavePreference();
    }

    private void SavePreference()
    {
        // Positions are saved rather than names, so on the next load they are matched by position
        // against the rebuilt lists. The bitrate is saved as its display text.
        Jingle.Properties.Settings.Default.AudioRecDevice = comboBoxInputDevice.SelectedIndex;
        Jingle.Properties.Settings.Default.AudioRecChannel = comboBoxChannel.SelectedIndex;
        Jingle.Properties.Settings.Default.AudioRecFormat = comboBoxWavFormat.SelectedIndex;
        Jingle.Properties.Settings.Default.AudioRecMp3CBRBitrate = comboBoxMp3CbrBitrate.Text;
        Jingle.Properties.Settings.Default.Save();
    }

    private IntPtr CreateGraphicBar(Label label)
    {
        // The bar is drawn on the form's own window at the label's position and size, so the black
        // label only reserves its place.
        IntPtr hGraphic = audioSoundRecorder1.GraphicBarsManager.Create(Handle, label.Left, label.Top, label.Width, label.Height);
        // Updates the min and the max values
        audioSoundRecorder1.GraphicBarsManager.SetRange(hGraphic, 0, short.MaxValue);
        // Gets the settings, changes to vertical and turns off automatic drops
        GRAPHIC_BAR_SETTINGS settings = default(GRAPHIC_BAR_SETTINGS);
        audioSoundRecorder1.GraphicBarsManager.GetGraphicalSettings(hGraphic, ref settings);
        settings.bAutomaticDrop = false;
        settings.nOrientation = enumGraphicBarOrientations.GRAPHIC_BAR_ORIENT_VERTICAL;
        audioSoundRecorder1.GraphicBarsManager.SetGraphicalSettings(hGraphic, settings);

        return hGraphic;
    }

    private void LoadPreferences()
    {
        // Assigning the device raises the device handler, which rebuilds the channel and format
        // lists and resets the channel to the device default. The device must therefore be
        // restored before the channel and format.
        comboBoxInputDevice.SelectedIndex = Jingle.Properties.Settings.Default.AudioRecDevice;
        comboBoxChannel.SelectedIndex = Jingle.Properties.Settings.Default.AudioRecChannel;
        comboBoxWavFormat.SelectedIndex = Jingle.Properties.Settings.Default.AudioRecFormat;
        comboBoxMp3CbrBitrate.Text = Jingle.Properties.Settings.Default.AudioRecMp3CBRBitrate;
    }
}
