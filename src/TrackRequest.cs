/// <summary>
/// Carries one request to play an item: the deck kind, the item and the player number, all set by
/// the constructor and changeable through the setters. PlayNow raises one with DeckKind.Jingle and
/// player 0 to the track request subscribers.
/// </summary>
public sealed class TrackRequest
{
    private DeckKind requestKind;

    private IJingleItem requestTrack;

    private short requestPlayer;

    public TrackRequest(DeckKind kind, IJingleItem track, short player)
    {
        this.SetRequestKind(kind);
        this.SetRequestTrack(track);
        this.SetRequestPlayer(player);
    }

    public DeckKind GetRequestKind()
    {
        return this.requestKind;
    }

    public void SetRequestKind(DeckKind value)
    {
        this.requestKind = value;
    }

    public IJingleItem GetRequestTrack()
    {
        return this.requestTrack;
    }

    public void SetRequestTrack(IJingleItem value)
    {
        this.requestTrack = value;
    }

    public short GetRequestPlayer()
    {
        return this.requestPlayer;
    }

    public void SetRequestPlayer(short value)
    {
        this.requestPlayer = value;
    }
}
