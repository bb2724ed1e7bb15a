/*
 * Holds one s_Tutorial reference per tutorial in a serializable, inspector-assigned struct. The
 * fields follow the order of the TTutorialName values, with map_0 in the place of Map.
 */
using UnityEngine;

[System.Serializable]
public struct TTutorialsPrefabs
{
    public s_Tutorial map_0;
    public s_Tutorial level_0;
    public s_Tutorial building;
    public s_Tutorial level_1;
    public s_Tutorial level_2;
    public s_Tutorial level_3;
    public s_Tutorial level_5;
    public s_Tutorial level_6;
    public s_Tutorial level_7;
    public s_Tutorial level_8;
    public s_Tutorial level_9;
    public s_Tutorial level_11;
    public s_Tutorial level_40;
    public s_Tutorial level_80;
}
