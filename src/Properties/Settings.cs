/*
 * Holds the user's options for the button grid, fades, ducking, display and recording, each read
 * and written by name through ApplicationSettingsBase's indexer. Default is one shared instance,
 * so every part of the program sees the same values. Writes last for the session and persist
 * between runs once Save is called on it.
 */
using System.Configuration;

namespace Jingle.Properties
{
    /// <summary>
    /// The user's settings, kept by the .NET settings provider between runs.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes through its indexer are locked
        /// against concurrent use.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The default is text, converted to the property's type when no stored value exists; the
        /// cast in the getter then relies on that type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("5")]
        public int NumberOfTabs
        {
            // The key must equal the property's name; any other key throws
            // SettingsPropertyNotFoundException.
            get { return (int)this["NumberOfTabs"]; }
            set { this["NumberOfTabs"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("4")]
        public int Rows
        {
            get { return (int)this["Rows"]; }
            set { this["Rows"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("6")]
        public int Columns
        {
            get { return (int)this["Columns"]; }
            set { this["Columns"] = value; }
        }

        /// <summary>
        /// A decimal, so a size such as 12.5 is stored and read back exactly as written.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("12")]
        public decimal ButtonFontSize
        {
            get { return (decimal)this["ButtonFontSize"]; }
            set { this["ButtonFontSize"] = value; }
        }

        /// <summary>
        /// The volume, out of 100, that a Duck button lowers the others to.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("20")]
        public int DuckLevel
        {
            // With the default 20, ducked players drop to a fifth of full volume.
            get { return (int)this["DuckLevel"]; }
            set { this["DuckLevel"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseMp3ID3v1Title
        {
            get { return (bool)this["UseMp3ID3v1Title"]; }
            set { this["UseMp3ID3v1Title"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FadeInOnPlay
        {
            get { return (bool)this["FadeInOnPlay"]; }
            set { this["FadeInOnPlay"] = value; }
        }

        /// <summary>
        /// Milliseconds between the hundred steps of a fade in.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("5")]
        public int FadeInStepTime
        {
            // At the default 5 ms a step, the hundred steps of a fade in take 500 ms.
            get { return (int)this["FadeInStepTime"]; }
            set { this["FadeInStepTime"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FadeOutOnStop
        {
            get { return (bool)this["FadeOutOnStop"]; }
            set { this["FadeOutOnStop"] = value; }
        }

        /// <summary>
        /// Tenths of a second that a fade out takes.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("20")]
        public int FadeOutTime
        {
            // The default 20 tenths gives a two-second fade out; 5 would give half a second.
            get { return (int)this["FadeOutTime"]; }
            set { this["FadeOutTime"] = value; }
        }

        /// <summary>
        /// Tenths of a second that a Fading Deck button fades the playing buttons out over.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("40")]
        public int FadingDeckTime
        {
            // The default 40 tenths spreads the Fading Deck fade over four seconds.
            get { return (int)this["FadingDeckTime"]; }
            set { this["FadingDeckTime"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowClipInfo
        {
            get { return (bool)this["ShowClipInfo"]; }
            set { this["ShowClipInfo"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool HighlightPlaying
        {
            get { return (bool)this["HighlightPlaying"]; }
            set { this["HighlightPlaying"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StopOthersOnPlay
        {
            get { return (bool)this["StopOthersOnPlay"]; }
            set { this["StopOthersOnPlay"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int AudioRecDevice
        {
            get { return (int)this["AudioRecDevice"]; }
            set { this["AudioRecDevice"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int AudioRecChannel
        {
            get { return (int)this["AudioRecChannel"]; }
            set { this["AudioRecChannel"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int AudioRecFormat
        {
            get { return (int)this["AudioRecFormat"]; }
            set { this["AudioRecFormat"] = value; }
        }

        /// <summary>
        /// Stored as the whole label text, not as a number, so any reader must compare it with the
        /// same text.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("160 Kbps (CD Quality)")]
        public string AudioRecMp3CBRBitrate
        {
            get { return (string)this["AudioRecMp3CBRBitrate"]; }
            set { this["AudioRecMp3CBRBitrate"] = value; }
        }
    }
}
