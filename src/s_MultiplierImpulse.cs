using UnityEngine;

/// <summary>
/// Raises the game's multiplier from a point on the board and shows it.
/// </summary>
public static class s_MultiplierImpulse
{
    public const float step = 0.1f;

    public static void CreateImpulse(Vector2 iPosition)
    {
        s_Game.instance.multiplier += step;
        s_Game.instance.sGui.multiplierCaption.text = s_Game.instance.multiplier.ToString("N1");
    }
}
