using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// The scenes share the engine's and the game's static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the level screen as the start does, from a fresh profile and switches.
/// </summary>
public static class Scene
{
    public static s_Game Start(s_SaveData iProfile = null, int iLocation = 0)
    {
        Prepare(iProfile);
        s_Game lGame = LevelScreen.Build(iLocation, 0);
        Host.Frame();
        Host.Settle();
        return lGame;
    }

    /// <summary>
    /// The level file that the start loads by default.
    /// </summary>
    public static s_levelData Level()
    {
        using (FileStream lFile = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Resources", "Locations", "Location_0", "0.bytes")))
            return (s_levelData)new BinaryFormatter().Deserialize(lFile);
    }

    /// <summary>
    /// Writes iData as the level file of location 1 and starts it.
    /// </summary>
    public static s_Game Start(s_levelData iData, s_SaveData iProfile = null)
    {
        string lFolder = Path.Combine(AppContext.BaseDirectory, "Resources", "Locations", "Location_1");
        Directory.CreateDirectory(lFolder);
        using (FileStream lFile = File.Create(Path.Combine(lFolder, "0.bytes")))
            new BinaryFormatter().Serialize(lFile, iData);
        return Start(iProfile, 1);
    }

    public static void Prepare(s_SaveData iProfile)
    {
        UnityEngine.Random.InitState(7);
        s_Player.saveData = iProfile ?? new s_SaveData();
        s_Common.cheatKeys = false;
        s_Common.fixedCardsAlways = false;
        s_Common.inputIsBlocked = false;
        s_Common.isNewAwardNow = false;
        s_Common.buildingTestCompleted = false;
        s_SaveData.cursor = true;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "card-game-tests-" + Guid.NewGuid());
    }

    /// <summary>
    /// Runs the start with iArgs, iInput typed, from the profile saved from iProfile (none saved
    /// when null); what it prints.
    /// </summary>
    public static string Run(s_SaveData iProfile, string iInput, params string[] iArgs)
    {
        Prepare(iProfile);
        if (iProfile != null)
        {
            s_SaveData.SaveCurrentProfile();
            s_Player.saveData = null;
        }
        TextReader lIn = Console.In;
        TextWriter lOut = Console.Out;
        StringWriter lPrinted = new StringWriter();
        Console.SetIn(new StringReader(iInput));
        Console.SetOut(lPrinted);
        try
        {
            Program.Main(iArgs);
        }
        finally
        {
            Console.SetIn(lIn);
            Console.SetOut(lOut);
        }
        return lPrinted.ToString();
    }

    public static s_LevelCard Card(int iGroup, int iIndexInGroup)
    {
        return s_Level.instance.GetCard(iGroup, iIndexInGroup);
    }
}
