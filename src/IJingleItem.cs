/*
 * The members by which MainForm, the decks and the controller read and drive one item: its clip,
 * playback settings, looks, shortcut and current state.
 */
using System.Drawing;
using System.Windows.Forms;
using Jingle.Enums;

/// <summary>
/// One playable item of a deck, as DjController and JingleDeckPanel see it; SoundButton is the item.
/// </summary>
public interface IJingleItem
{
    string Id { get; set; }

    string Title { get; set; }

    string Path { get; set; }

    string ClipDuration { get; set; }

    string StatusText { get; set; }

    JingleState State { get; set; }

    JinglePlayType PlayMode { get; set; }

    /// <summary>
    /// MainForm finds the item whose sound ended by comparing this with the player index from the
    /// engine's sound-done event, and moves that item from Playing to Ending.
    /// </summary>
    short PlayerID { get; set; }

    int DeckIndex { get; set; }

    int StartPosition { get; set; }

    int EndPosition { get; set; }

    int Amplify { get; set; }

    int Rate { get; set; }

    int Pitch { get; set; }

    int Tempo { get; set; }

    bool Loop { get; set; }

    bool IsDucked { get; set; }

    bool UseForGlobalFade { get; set; }

    bool IsHighlighted { get; }

    bool FadeOutOverride { get; set; }

    int FadeOutOverrideDuration { get; set; }

    Keys Shortcut { get; set; }

    Color IdleColor { get; set; }

    Color ButtonColor { get; set; }

    Color TextColor { get; set; }

    void LoadFile(string sPath);

    void Play();

    void Stop();

    void Stop(bool isFadeOut);

    void Stop(bool isFadeOut, int fadeOutTime);
}
