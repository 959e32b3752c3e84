using System;
using Jingle.Enums;

public delegate void ButtonActionCallback(object sender, PlaybackStateEventArgs args);

public delegate void PlaybackEventHandler(object sender, PlaybackEventArgs args);

public delegate void TrackRequestHandler(object sender, TrackRequest request);

/// <summary>
/// Carries the state a SoundButton is changing to.
/// </summary>
public sealed class PlaybackStateEventArgs : EventArgs
{
    public PlaybackStateEventArgs(JingleState state)
    {
        this.PlayState = state;
    }

    public JingleState PlayState { get; }
}

/// <summary>
/// Names the player whose sound has ended by itself.
/// </summary>
public sealed class PlaybackEventArgs : EventArgs
{
    public PlaybackEventArgs(short playerId)
    {
        this.PlayerID = playerId;
    }

    public short PlayerID { get; }
}
