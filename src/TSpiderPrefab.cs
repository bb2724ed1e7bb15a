/*
 * Inspector-assigned spider object paired with an array of web objects.
 */
using UnityEngine;

[System.Serializable]
public struct TSpiderPrefab
{
    public GameObject spider;
    public GameObject[] spiderWebs;
}
