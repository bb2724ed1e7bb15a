using UnityEngine;
using Xunit;

// The scenes share the engine's and the game's static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the level screen as the start does, from a fresh profile and switches.
/// </summary>
public static class Scene
{
    public static s_Game Start(s_SaveData iProfile = null, int iLevel = 0)
    {
        Prepare(iProfile);
        s_Game lGame = LevelScreen.Build(0, iLevel);
        Host.Frame();
        Host.Settle();
        return lGame;
    }

    public static void Prepare(s_SaveData iProfile)
    {
        Random.InitState(7);
        s_Player.saveData = iProfile ?? new s_SaveData();
        s_Common.cheatKeys = false;
        s_Common.fixedCardsAlways = false;
        s_Common.inputIsBlocked = false;
        s_Common.isNewAwardNow = false;
        s_Common.buildingTestCompleted = false;
        s_SaveData.cursor = true;
    }

    public static s_LevelCard Card(int iGroup, int iIndexInGroup)
    {
        return s_Level.instance.GetCard(iGroup, iIndexInGroup);
    }
}
