/*
 * Holds the new-award popup template that MenuScreen.Build assigns.
 */
using UnityEngine;

[System.Serializable]
public struct TCommonPrefabs
{
    public GameObject pNewAward;
}
