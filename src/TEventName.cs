/// <summary>
/// Event names; onUndo is the only value.
/// </summary>
public enum TEventName
{
    onUndo
}
