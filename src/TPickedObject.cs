/// <summary>
/// What the cursor carries; s_Bonus requires None before it hands out kind 3.
/// </summary>
public enum TPickedObject
{
    None,
    Key,
    Torch,
    Fire,
    BurningTorch,
    Asteroid,
    Water,
    Scythe
}
