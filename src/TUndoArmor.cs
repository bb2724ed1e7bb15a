/// <summary>
/// One card's armor value in an undo snapshot, found again by its group and indexInGroup.
/// </summary>
public struct TUndoArmor
{
    public int group;
    public int index;
    public TArmor armor;

    public TUndoArmor(int iGroup, int iIndex, TArmor iArmor)
    {
        group = iGroup;
        index = iIndex;
        armor = iArmor;
    }
}
