/// <summary>
/// What a card is: its suit and number, its kind and the obstacles on it.
/// </summary>
[System.Serializable]
public struct TCardInfo
{
    public int suit;
    public int number;
    public TCardKind kind;
    public bool freezed;
    public int blocked;
    public int rooted;
    public int locked;
    public TArmor armor;
    public bool wrapped;
    public bool burned;
    public int wall;

    public TCardInfo(int iSuit, int iNumber, TCardKind iKind, bool iFreezed, int iBlocked, int iRooted, int iLocked, TArmor iArmor, bool iWrapped, bool iBurned, int iWall)
    {
        suit = iSuit;
        number = iNumber;
        kind = iKind;
        freezed = iFreezed;
        blocked = iBlocked;
        rooted = iRooted;
        locked = iLocked;
        armor = iArmor;
        wrapped = iWrapped;
        burned = iBurned;
        wall = iWall;
    }
}
