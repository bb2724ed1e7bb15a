using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public static class F
{
    /// <summary>
    /// Shuffles the list in place (Fisher-Yates) with UnityEngine.Random.
    /// </summary>
    public static void Shuffle<T>(ref List<T> iList)
    {
        for (int i = iList.Count - 1; i > 0; i--)
        {
            int lIndex = Random.Range(0, i + 1);
            T lValue = iList[i];
            iList[i] = iList[lIndex];
            iList[lIndex] = lValue;
        }
    }
}
