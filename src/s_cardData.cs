/// <summary>
/// One stored board card: where it lies, what is on it and which cards of its group lie on it.
/// </summary>
[System.Serializable]
public class s_cardData
{
    public s_vectorData position = new s_vectorData();
    public s_vectorData rotation = new s_vectorData();
    public s_vectorData scale = new s_vectorData(1f, 1f, 1f);
    public int z;
    public int money;
    public int mana;
    public TCardKind kind;
    public bool freezed;
    public int blocked;
    public TArmor armor;
    public bool wrapped;
    public int rooted;
    public int locked;
    public int wall;
    public bool burned;
    public TCardStatus status;
    public bool forceRotated;
    public bool fixedCard;
    public int number;
    public int suit;
    public int[] blockLinksIndexes = new int[0];
}
