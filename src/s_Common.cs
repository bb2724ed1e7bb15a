using UnityEngine;

/// <summary>
/// What every screen shares: the curves, the common prefabs and the game's switches.
/// </summary>
public class s_Common : MonoBehaviour
{
    public static s_Common instance = null;

    public static bool inputIsBlocked = false;
    public static bool cheatKeys = false;
    public static bool fixedCardsAlways = false;
    public static bool editorMode = false;
    public static bool lowQuality = false;
    public static bool buildingTestCompleted = false;
    public static bool isNewAwardNow = false;

    // curves[0] eases from 0 to 1.
    public AnimationCurve[] curves;
    public TCommonPrefabs sCommonPrefabs;

    void Awake()
    {
        instance = this;
    }

    public static void HideCursor()
    {
        ChangeCursor(false);
    }

    /// <summary>
    /// Shows or hides the custom cursor.
    /// </summary>
    public static void ChangeCursor(bool iVisible)
    {
        if (s_Cursor.instance != null)
            s_Cursor.instance.SetVisible(iVisible);
    }
}
