/*
 * Keeps the prefab references set in the scene reachable through the static instance, which Awake
 * stores.
 */
using UnityEngine;

public class s_Prefabs : MonoBehaviour
{
    public static s_Prefabs instance = null;

    public GameObject pLevelCard;
    public GameObject pDeckCard;
    public GameObject pGroup;
    public TEffectsPrefabs pEffects;

    void Awake()
    {
        instance = this;
    }
}
