/// <summary>
/// States of a card; Closed and DeckClosed hide its face unless it is turned over.
/// </summary>
public enum TCardStatus
{
    Closed,
    Opened,
    DeckClosed,
    DeckOpened,
    WildInDeck
}
