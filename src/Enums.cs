namespace Jingle.Enums
{
    /// <summary>
    /// Playing must stay 0: DjController.ArmTracks arms the items whose state is 0.
    /// </summary>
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
