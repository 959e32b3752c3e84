using System.Windows.Forms;

partial class RecorderForm
{
    private System.ComponentModel.IContainer components;
    private AudioSoundRecorder.AudioSoundRecorder audioSoundRecorder1;
    private System.Windows.Forms.ComboBox comboBoxInputDevice;
    private System.Windows.Forms.ComboBox comboBoxChannel;
    private System.Windows.Forms.ComboBox comboBoxWavFormat;
    private System.Windows.Forms.ComboBox comboBoxMp3CbrBitrate;
    private System.Windows.Forms.Label labelLeftColor;
    private System.Windows.Forms.Label labelRightColor;
    private System.Windows.Forms.Button buttonStartRecording;
    private System.Windows.Forms.Button buttonStopRecording;
    private System.Windows.Forms.Button buttonSelectFilepath;
    private System.Windows.Forms.SaveFileDialog SaveFileDialog1;
    private System.Windows.Forms.TextBox textBoxFilepath;
    private System.Windows.Forms.Label labelFilepath;
    private System.Windows.Forms.Label labelInputDevice;
    private System.Windows.Forms.Label labelInputDeviceChannel;
    private System.Windows.Forms.Label labelWaveFormat;
    private System.Windows.Forms.Label labelMp3Bitrate;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecorderForm));
        this.audioSoundRecorder1 = new AudioSoundRecorder.AudioSoundRecorder();
        this.SaveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        this.labelInputDevice = new System.Windows.Forms.Label();
        this.comboBoxInputDevice = new System.Windows.Forms.ComboBox();
        this.comboBoxChannel = new System.Windows.Forms.ComboBox();
        this.comboBoxWavFormat = new System.Windows.Forms.ComboBox();
        this.comboBoxMp3CbrBitrate = new System.Windows.Forms.ComboBox();
        this.labelLeftColor = new System.Windows.Forms.Label();
        this.labelRightColor = new System.Windows.Forms.Label();
        this.buttonStartRecording = new System.Windows.Forms.Button();
        this.buttonStopRecording = new System.Windows.Forms.Button();
        this.buttonSelectFilepath = new System.Windows.Forms.Button();
        this.textBoxFilepath = new System.Windows.Forms.TextBox();
        this.labelFilepath = new System.Windows.Forms.Label();
        this.labelInputDeviceChannel = new System.Windows.Forms.Label();
        this.labelWaveFormat = new System.Windows.Forms.Label();
        this.labelMp3Bitrate = new System.Windows.Forms.Label();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
        this.statusStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // audioSoundRecorder1
        // 
        this.audioSoundRecorder1.EncodeOggQuality = 3F;
        this.audioSoundRecorder1.Location = new System.Drawing.Point(12, 8);
        this.audioSoundRecorder1.Name = "audioSoundRecorder1";
        this.audioSoundRecorder1.SilenceThreshold = ((short)(0));
        this.audioSoundRecorder1.Size = new System.Drawing.Size(48, 48);
        this.audioSoundRecorder1.TabIndex = 0;
        this.audioSoundRecorder1.RecordingSize += new AudioSoundRecorder.AudioSoundRecorder.RecordingSizeEventHandler(this.AudioSoundRecorder1_RecordingSize);
        this.audioSoundRecorder1.RecordingStarted += new AudioSoundRecorder.AudioSoundRecorder.EventHandler(this.AudioSoundRecorder1_RecordingStarted);
        this.audioSoundRecorder1.RecordingStopped += new AudioSoundRecorder.AudioSoundRecorder.RecordingStoppedEventHandler(this.AudioSoundRecorder1_RecordingStopped);
        this.audioSoundRecorder1.VUMeterValueChange += new AudioSoundRecorder.AudioSoundRecorder.VUMeterValueChangeEventHandler(this.AudioSoundRecorder1_VUMeterValueChange);
        // 
        // labelInputDevice
        // 
        this.labelInputDevice.AutoSize = true;
        this.labelInputDevice.Location = new System.Drawing.Point(12, 43);
        this.labelInputDevice.Name = "labelInputDevice";
        this.labelInputDevice.Size = new System.Drawing.Size(68, 13);
        this.labelInputDevice.TabIndex = 13;
        this.labelInputDevice.Text = "Select Input Device:";
        // 
        // comboBoxInputDevice
        // 
        this.comboBoxInputDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxInputDevice.FormattingEnabled = true;
        this.comboBoxInputDevice.Location = new System.Drawing.Point(96, 40);
        this.comboBoxInputDevice.Name = "comboBoxInputDevice";
        this.comboBoxInputDevice.Size = new System.Drawing.Size(325, 21);
        this.comboBoxInputDevice.TabIndex = 1;
        this.comboBoxInputDevice.SelectedIndexChanged += new System.EventHandler(this.ComboBoxInputDevice_SelectedIndexChanged);
        // 
        // comboBoxChannel
        // 
        this.comboBoxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxChannel.FormattingEnabled = true;
        this.comboBoxChannel.Location = new System.Drawing.Point(96, 67);
        this.comboBoxChannel.Name = "comboBoxChannel";
        this.comboBoxChannel.Size = new System.Drawing.Size(325, 21);
        this.comboBoxChannel.TabIndex = 2;
        this.comboBoxChannel.SelectedIndexChanged += new System.EventHandler(this.ComboBoxChannel_SelectedIndexChanged);
        // 
        // comboBoxWavFormat
        // 
        this.comboBoxWavFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxWavFormat.FormattingEnabled = true;
        this.comboBoxWavFormat.Location = new System.Drawing.Point(96, 94);
        this.comboBoxWavFormat.Name = "comboBoxWavFormat";
        this.comboBoxWavFormat.Size = new System.Drawing.Size(325, 21);
        this.comboBoxWavFormat.TabIndex = 3;
        // 
        // comboBoxMp3CbrBitrate
        // 
        this.comboBoxMp3CbrBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxMp3CbrBitrate.FormattingEnabled = true;
        this.comboBoxMp3CbrBitrate.Location = new System.Drawing.Point(96, 121);
        this.comboBoxMp3CbrBitrate.Name = "comboBoxMp3CbrBitrate";
        this.comboBoxMp3CbrBitrate.Size = new System.Drawing.Size(325, 21);
        this.comboBoxMp3CbrBitrate.TabIndex = 4;
        // 
        // labelLeftColor
        // 
        this.labelLeftColor.BackColor = System.Drawing.Color.Black;
        this.labelLeftColor.Location = new System.Drawing.Point(488, 17);
        this.labelLeftColor.Name = "labelLeftColor";
        this.labelLeftColor.Size = new System.Drawing.Size(19, 125);
        this.labelLeftColor.TabIndex = 5;
        // 
        // labelRightColor
        // 
        this.labelRightColor.BackColor = System.Drawing.Color.Black;
        this.labelRightColor.Location = new System.Drawing.Point(513, 17);
        this.labelRightColor.Name = "labelRightColor";
        this.labelRightColor.Size = new System.Drawing.Size(19, 125);
        this.labelRightColor.TabIndex = 6;
        // 
        // buttonStartRecording
        // 
        this.buttonStartRecording.Location = new System.Drawing.Point(209, 173);
        this.buttonStartRecording.Name = "buttonStartRecording";
        this.buttonStartRecording.Size = new System.Drawing.Size(75, 23);
        this.buttonStartRecording.TabIndex = 7;
        this.buttonStartRecording.Text = "Start Rec";
        this.buttonStartRecording.UseVisualStyleBackColor = true;
        this.buttonStartRecording.Click += new System.EventHandler(this.ButtonStartRecording_Click);
        // 
        // buttonStopRecording
        // 
        this.buttonStopRecording.Location = new System.Drawing.Point(300, 173);
        this.buttonStopRecording.Name = "buttonStopRecording";
        this.buttonStopRecording.Size = new System.Drawing.Size(75, 23);
        this.buttonStopRecording.TabIndex = 8;
        this.buttonStopRecording.Text = "Stop Rec";
        this.buttonStopRecording.UseVisualStyleBackColor = true;
        this.buttonStopRecording.Click += new System.EventHandler(this.ButtonStopRecording_Click);
        // 
        // buttonSelectFilepath
        // 
        this.buttonSelectFilepath.Location = new System.Drawing.Point(427, 12);
        this.buttonSelectFilepath.Name = "buttonSelectFilepath";
        this.buttonSelectFilepath.Size = new System.Drawing.Size(25, 23);
        this.buttonSelectFilepath.TabIndex = 9;
        this.buttonSelectFilepath.Text = "...";
        this.buttonSelectFilepath.UseVisualStyleBackColor = true;
        this.buttonSelectFilepath.Click += new System.EventHandler(this.ButtonSelectFilepath_Click);
        // 
        // textBoxFilepath
        // 
        this.textBoxFilepath.Location = new System.Drawing.Point(96, 14);
        this.textBoxFilepath.Name = "textBoxFilepath";
        this.textBoxFilepath.Size = new System.Drawing.Size(325, 20);
        this.textBoxFilepath.TabIndex = 11;
        // 
        // labelFilepath
        // 
        this.labelFilepath.AutoSize = true;
        this.labelFilepath.Location = new System.Drawing.Point(12, 17);
        this.labelFilepath.Name = "labelFilepath";
        this.labelFilepath.Size = new System.Drawing.Size(58, 13);
        this.labelFilepath.TabIndex = 12;
        this.labelFilepath.Text = "Select Output File:";
        // 
        // labelInputDeviceChannel
        // 
        this.labelInputDeviceChannel.AutoSize = true;
        this.labelInputDeviceChannel.Location = new System.Drawing.Point(12, 70);
        this.labelInputDeviceChannel.Name = "labelInputDeviceChannel";
        this.labelInputDeviceChannel.Size = new System.Drawing.Size(46, 13);
        this.labelInputDeviceChannel.TabIndex = 14;
        this.labelInputDeviceChannel.Text = "Select Input Device Line:";
        // 
        // labelWaveFormat
        // 
        this.labelWaveFormat.AutoSize = true;
        this.labelWaveFormat.Location = new System.Drawing.Point(12, 97);
        this.labelWaveFormat.Name = "labelWaveFormat";
        this.labelWaveFormat.Size = new System.Drawing.Size(39, 13);
        this.labelWaveFormat.TabIndex = 15;
        this.labelWaveFormat.Text = "Select Wave Mode/Rate:";
        // 
        // labelMp3Bitrate
        // 
        this.labelMp3Bitrate.AutoSize = true;
        this.labelMp3Bitrate.Location = new System.Drawing.Point(12, 124);
        this.labelMp3Bitrate.Name = "labelMp3Bitrate";
        this.labelMp3Bitrate.Size = new System.Drawing.Size(37, 13);
        this.labelMp3Bitrate.TabIndex = 16;
        this.labelMp3Bitrate.Text = "Select MP3 CBR Rate:";
        // 
        // statusStrip1
        // 
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripStatusLabel1});
        this.statusStrip1.Location = new System.Drawing.Point(0, 203);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(566, 22);
        this.statusStrip1.SizingGrip = false;
        this.statusStrip1.TabIndex = 17;
        this.statusStrip1.Text = "statusStrip1";
        // 
        // toolStripStatusLabel1
        // 
        this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
        this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
        // 
        // FormchooseDevice
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.ClientSize = new System.Drawing.Size(566, 225);
        this.Controls.Add(this.statusStrip1);
        this.Controls.Add(this.labelMp3Bitrate);
        this.Controls.Add(this.labelWaveFormat);
        this.Controls.Add(this.labelInputDeviceChannel);
        this.Controls.Add(this.labelInputDevice);
        this.Controls.Add(this.labelFilepath);
        this.Controls.Add(this.textBoxFilepath);
        this.Controls.Add(this.buttonSelectFilepath);
        this.Controls.Add(this.buttonStopRecording);
        this.Controls.Add(this.buttonStartRecording);
        this.Controls.Add(this.labelRightColor);
        this.Controls.Add(this.labelLeftColor);
        this.Controls.Add(this.comboBoxMp3CbrBitrate);
        this.Controls.Add(this.comboBoxWavFormat);
        this.Controls.Add(this.comboBoxChannel);
        this.Controls.Add(this.comboBoxInputDevice);
        this.Controls.Add(this.audioSoundRecorder1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormchooseDevice";
        this.Text = "Add To Library";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecorderForm_FormClosing);
        this.Load += new System.EventHandler(this.RecorderForm_Load);
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
