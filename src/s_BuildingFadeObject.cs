/*
 * Holds a per-object fade flag and a serializable wrapper around a Transform array.
 */
using UnityEngine;

public class s_BuildingFadeObject : MonoBehaviour
{
    public bool doFadeAnimation = true;
}

[System.Serializable]
public struct TDummyList {
    public Transform[] list;

    public TDummyList(int iCount) {
        list = new Transform[iCount];
    }
}
