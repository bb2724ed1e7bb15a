/// <summary>
/// A level as it is stored in Resources/Locations/Location_N/M.bytes, written with BinaryFormatter:
/// the cards of each group, the deck's size and fixed cards, the music and what else lives on it.
/// </summary>
[System.Serializable]
public class s_levelData
{
    public int testLevel;
    public int cardsCount = 52;
    public int[] music;
    public s_cardData[][] cards = new s_cardData[0][];
    public TCardInfo[] deckFixedCards;
    public bool spider;
    public bool roots;
}
