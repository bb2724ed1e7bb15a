/// <summary>
/// Names the tutorials: one for the map, one for building, and one for each listed level.
/// </summary>
public enum TTutorialName
{
    Map,
    Level_0,
    Building,
    Level_1,
    Level_2,
    Level_3,
    Level_5,
    Level_6,
    Level_7,
    Level_8,
    Level_9,
    Level_11,
	Level_40,
	Level_80
}
