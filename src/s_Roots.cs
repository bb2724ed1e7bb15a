using UnityEngine;

/// <summary>
/// The level's roots, shown when the level's data names them.
/// </summary>
public class s_Roots : MonoBehaviour
{
    public static s_Roots instance = null;

    public bool isAnimating = false;

    void Awake()
    {
        instance = this;
    }

    public static bool isRootsAnimNow()
    {
        return instance != null && instance.gameObject.activeInHierarchy && instance.isAnimating;
    }

    public static void LoadFromData(s_levelData iData)
    {
        if (instance != null)
            instance.gameObject.SetActive(iData.roots);
    }
}
