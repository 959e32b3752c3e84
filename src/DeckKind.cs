/// <summary>
/// The kind of deck a TrackRequest is for; the jingle decks are the only kind.
/// </summary>
public enum DeckKind
{
    Jingle
}
