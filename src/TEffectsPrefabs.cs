/*
 * Holds the pHummerImpulse template, which LevelScreen.Common fills in.
 */
using UnityEngine;

[System.Serializable]
public struct TEffectsPrefabs
{
    public GameObject pHummerImpulse;
}
