/// <summary>
/// One card's blocked value in an undo snapshot, found again by its group and indexInGroup.
/// </summary>
public struct TUndoBlocked
{
    public int group;
    public int index;
    public int blocked;

    public TUndoBlocked(int iGroup, int iIndex, int iBlocked)
    {
        group = iGroup;
        index = iIndex;
        blocked = iBlocked;
    }
}
