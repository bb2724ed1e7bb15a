/// <summary>
/// One card's wrapped value in an undo snapshot, found again by its group and indexInGroup.
/// </summary>
public struct TUndoWrappedCard
{
    public int group;
    public int index;
    public bool wrapped;

    public TUndoWrappedCard(int iGroup, int iIndex, bool iWrapped)
    {
        group = iGroup;
        index = iIndex;
        wrapped = iWrapped;
    }
}
