using UnityEngine;

[System.Serializable]
public struct TEffectsPrefabs
{
    public GameObject pHummerImpulse;
}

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
