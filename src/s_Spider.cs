/*
 * Shows or hides the spider from a level's data; the static members use the instance that Awake
 * stores, and do nothing or give false without one.
 */
using UnityEngine;

/// <summary>
/// The level's spider, shown when the level's data names one.
/// </summary>
public class s_Spider : MonoBehaviour
{
    public static s_Spider instance = null;

    public bool isAnimating = false;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// An inactive spider counts as not animating, even with isAnimating left true.
    /// </summary>
    public static bool isSpiderAnimNow()
    {
        return instance != null && instance.gameObject.activeInHierarchy && instance.isAnimating;
    }

    public void InstantShow()
    {
        isAnimating = false;
        gameObject.SetActive(true);
    }

    public static void LoadFromData(s_levelData iData)
    {
        if (instance != null)
            instance.gameObject.SetActive(iData.spider);
    }
}
