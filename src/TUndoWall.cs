/// <summary>
/// One card's wall value in an undo snapshot, found again by its group and indexInGroup.
/// </summary>
public struct TUndoWall
{
    public int group;
    public int index;
    public int wall;

    public TUndoWall(int iGroup, int iIndex, int iWall)
    {
        group = iGroup;
        index = iIndex;
        wall = iWall;
    }
}
