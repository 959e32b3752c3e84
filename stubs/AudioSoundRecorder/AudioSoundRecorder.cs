// Stand-in for the AudioSoundRecorder control and the recording device behind it, which can't be
// had here. It offers one input device with one channel whose input is silence, and records it as
// PCM WAV data (NAudio writes the file) in the chosen record format, whatever encoding is asked for.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NAudio.Wave;

namespace AudioSoundRecorder
{
    public enum enumErrorCodes
    {
        NOERROR = 0,
        ERR_INVALID_DEVICE = -1,
        ERR_INVALID_FORMAT = -2,
        ERR_RECORDER_BUSY = -3,
        ERR_CANNOT_CREATE_FILE = -4
    }

    public enum enumEncodingFormats
    {
        ENCODING_FORMAT_NOENCODING,
        ENCODING_FORMAT_MP3
    }

    public enum enumMp3EncodeModes
    {
        MP3_ENCODE_CBR
    }

    public enum enumGraphicBarOrientations
    {
        GRAPHIC_BAR_ORIENT_HORIZONTAL,
        GRAPHIC_BAR_ORIENT_VERTICAL
    }

    public struct GRAPHIC_BAR_SETTINGS
    {
        public bool bAutomaticDrop;

        public enumGraphicBarOrientations nOrientation;
    }

    public sealed class RecordingSizeEventArgs : EventArgs
    {
        public long nDataSize;
    }

    public sealed class RecordingStoppedEventArgs : EventArgs
    {
    }

    public sealed class VUMeterValueChangeEventArgs : EventArgs
    {
        public short nPeakLeft;

        public short nPeakRight;
    }

    /// <summary>
    /// Keeps each graphic bar's place, range, settings and value; the stand-in draws none.
    /// </summary>
    public sealed class GraphicBarsManager
    {
        private sealed class Bar
        {
            public int Min;
            public int Max;
            public int Value;
            public GRAPHIC_BAR_SETTINGS Settings;
        }

        private readonly Dictionary<IntPtr, Bar> bars = new Dictionary<IntPtr, Bar>();

        public IntPtr Create(IntPtr hWndParent, int nLeft, int nTop, int nWidth, int nHeight)
        {
            IntPtr handle = new IntPtr(this.bars.Count + 1);
            this.bars[handle] = new Bar();
            return handle;
        }

        public void SetRange(IntPtr hWndGraphicBar, int nMinValue, int nMaxValue)
        {
            this.bars[hWndGraphicBar].Min = nMinValue;
            this.bars[hWndGraphicBar].Max = nMaxValue;
        }

        public void GetGraphicalSettings(IntPtr hWndGraphicBar, ref GRAPHIC_BAR_SETTINGS settings)
        {
            settings = this.bars[hWndGraphicBar].Settings;
        }

        public void SetGraphicalSettings(IntPtr hWndGraphicBar, GRAPHIC_BAR_SETTINGS settings)
        {
            this.bars[hWndGraphicBar].Settings = settings;
        }

        public void SetValue(IntPtr hWndGraphicBar, int nValue)
        {
            Bar bar = this.bars[hWndGraphicBar];
            bar.Value = Math.Min(Math.Max(nValue, bar.Min), bar.Max);
        }
    }

    /// <summary>
    /// Keeps the window that the VU meter is given; the stand-in draws none.
    /// </summary>
    public sealed class DisplayVUMeter
    {
        private IntPtr window;

        public void Create(IntPtr hWnd)
        {
            this.window = hWnd;
        }
    }

    public class AudioSoundRecorder : Control
    {
        public delegate void EventHandler(object sender, EventArgs e);

        public delegate void RecordingSizeEventHandler(object sender, RecordingSizeEventArgs e);

        public delegate void RecordingStoppedEventHandler(object sender, RecordingStoppedEventArgs e);

        public delegate void VUMeterValueChangeEventHandler(object sender, VUMeterValueChangeEventArgs e);

        /// <summary>
        /// The record formats; each description begins with its rate in six characters.
        /// </summary>
        private static readonly WaveFormat[] formats =
        {
            new WaveFormat(22050, 16, 1),
            new WaveFormat(44100, 16, 2),
            new WaveFormat(48000, 16, 2),
            new WaveFormat(96000, 24, 2)
        };

        private readonly Timer clock = new Timer { Interval = 100 };

        private short device = -1;

        private short channel;

        private WaveFileWriter writer;

        public AudioSoundRecorder()
        {
            this.clock.Tick += (sender, e) => this.Capture();
        }

        public event EventHandler RecordingStarted;

        public event RecordingSizeEventHandler RecordingSize;

        public event RecordingStoppedEventHandler RecordingStopped;

        public event VUMeterValueChangeEventHandler VUMeterValueChange;

        public GraphicBarsManager GraphicBarsManager { get; } = new GraphicBarsManager();

        public DisplayVUMeter DisplayVUMeter { get; } = new DisplayVUMeter();

        public float EncodeOggQuality { get; set; }

        public short SilenceThreshold { get; set; }

        public enumEncodingFormats EncodeFormatForRecording { get; set; }

        public enumMp3EncodeModes EncodeMp3Mode { get; set; }

        public int EncodeMp3CBR { get; set; }

        /// <summary>
        /// Opens the input device; nReserved is not used.
        /// </summary>
        public enumErrorCodes InitRecorder(short nInputDevice, int nReserved)
        {
            return this.RecorderChangeInputDevice(nInputDevice);
        }

        public short GetInputDevicesCount()
        {
            return 1;
        }

        public string GetInputDeviceDesc(short nInputDevice)
        {
            return "Silent input (stand-in device)";
        }

        public short GetInputDeviceChannelsCount(short nInputDevice)
        {
            return 1;
        }

        public string GetInputDeviceChannelDesc(short nInputDevice, short nChannel)
        {
            return "Silence";
        }

        public short GetInputDeviceChannelDefault(short nInputDevice)
        {
            return this.channel;
        }

        public enumErrorCodes SetInputDeviceChannelDefault(short nInputDevice, short nChannel)
        {
            if (nChannel < 0 || nChannel >= this.GetInputDeviceChannelsCount(nInputDevice))
            {
                return enumErrorCodes.ERR_INVALID_DEVICE;
            }
            this.channel = nChannel;
            return enumErrorCodes.NOERROR;
        }

        public short GetSupportedRecordFormatsCount(short nInputDevice)
        {
            return (short)formats.Length;
        }

        public string GetSupportedRecordFormatDesc(short nInputDevice, short nFormat)
        {
            WaveFormat format = formats[nFormat];
            return string.Format("{0,6} Hz, {1} bit, {2}", format.SampleRate, format.BitsPerSample, format.Channels == 1 ? "Mono" : "Stereo");
        }

        public enumErrorCodes RecorderChangeInputDevice(short nInputDevice)
        {
            // A negative device asks for the system's default, the only one.
            if (nInputDevice >= this.GetInputDevicesCount())
            {
                return enumErrorCodes.ERR_INVALID_DEVICE;
            }
            this.device = 0;
            return enumErrorCodes.NOERROR;
        }

        public enumErrorCodes RecorderStart(short nFormat, string strOutputPath)
        {
            if (this.device < 0)
            {
                return enumErrorCodes.ERR_INVALID_DEVICE;
            }
            if (this.writer != null)
            {
                return enumErrorCodes.ERR_RECORDER_BUSY;
            }
            if (nFormat < 0 || nFormat >= formats.Length)
            {
                return enumErrorCodes.ERR_INVALID_FORMAT;
            }
            try
            {
                this.writer = new WaveFileWriter(strOutputPath, formats[nFormat]);
            }
            catch (Exception)
            {
                return enumErrorCodes.ERR_CANNOT_CREATE_FILE;
            }
            this.RecordingStarted?.Invoke(this, EventArgs.Empty);
            this.clock.Start();
            return enumErrorCodes.NOERROR;
        }

        public enumErrorCodes RecorderStop()
        {
            if (this.writer != null)
            {
                this.clock.Stop();
                this.writer.Dispose();
                this.writer = null;
                this.RecordingStopped?.Invoke(this, new RecordingStoppedEventArgs());
            }
            return enumErrorCodes.NOERROR;
        }

        /// <summary>
        /// Writes the input of one tick of the clock, silence, and reports the size and the peaks.
        /// </summary>
        private void Capture()
        {
            WaveFormat format = this.writer.WaveFormat;
            int bytes = format.AverageBytesPerSecond * this.clock.Interval / 1000 / format.BlockAlign * format.BlockAlign;
            this.writer.Write(new byte[bytes], 0, bytes);
            this.RecordingSize?.Invoke(this, new RecordingSizeEventArgs { nDataSize = this.writer.Length });
            this.VUMeterValueChange?.Invoke(this, new VUMeterValueChangeEventArgs { nPeakLeft = 0, nPeakRight = 0 });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.RecorderStop();
                this.clock.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
