/*
 * Holds one sound button's settings in a shape that converts to JSON and back.
 * SoundButton.Serialize writes it and LoadSettings reads it. JingleEditDialog shows a copy in a
 * property grid, and MainForm stores one per button in each tab's Tracks.
 */
using System.Drawing;
using System.Windows.Forms;
using Jingle.Enums;

/// <summary>
/// What SoundButton.Serialize writes and LoadSettings reads: one button's clip and look.
/// </summary>
public sealed class ButtonSettings
{
    public string Title { get; set; }

    public string Path { get; set; }

    public Color ButtonColor { get; set; }

    public Color TextColor { get; set; }

    public Font TitleFont { get; set; }

    public int StartPosition { get; set; }

    public int EndPosition { get; set; }

    public bool UseForGlobalFade { get; set; }

    public bool Loop { get; set; }

    public JinglePlayType PlayMode { get; set; }

    public int Amplify { get; set; }

    public int Rate { get; set; }

    public int Pitch { get; set; }

    public int Tempo { get; set; }

    /// <summary>
    /// The clip length is kept as text, not as a number.
    /// </summary>
    public string ClipDuration { get; set; }

    public Keys Shortcut { get; set; }

    public bool FadeInOverride { get; set; }

    public int FadeInOverrideDuration { get; set; }

    public bool FadeOutOverride { get; set; }

    public int FadeOutOverrideDuration { get; set; }
}
