/// <summary>
/// The suits that still armor a card, one bit a suit, so a copy never shares state with the card.
/// new TArmor() is no armor.
/// </summary>
[System.Serializable]
public struct TArmor
{
    public int suits;
}
