/*
 * The play state, play mode and file status that buttons, decks and the controller share.
 */
namespace Jingle.Enums
{
    public enum JingleState
    {
        Playing = 0,
        Paused,
        Stopped,
        Ending,
        FadingOut
    }

    public enum JinglePlayType
    {
        Default,
        Mix,
        Solo,
        Duck
    }

    public enum JingleStatus
    {
        Normal,
        Missing
    }
}
