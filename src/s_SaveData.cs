using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// The player's profile: the difficulty, the awards and one s_DifficultyData for each difficulty.
/// </summary>
[System.Serializable]
public class s_SaveData
{
    /// <summary>
    /// The custom cursor setting.
    /// </summary>
    public static bool cursor = true;

    public int difficulty = 0;
    public bool tutorial = false;
    // 0 is no medal, 1..3 bronze, silver and gold.
    public int[] awards = new int[10];
    public int maxCombo = 0;
    // 7777 or more is no result yet.
    public int minDeckUsing = 7777;
    public s_DifficultyData[] data = { new s_DifficultyData(), new s_DifficultyData(), new s_DifficultyData() };

    public static string ProfilePath()
    {
        return Path.Combine(Application.persistentDataPath, "profile.dat");
    }

    /// <summary>
    /// Writes s_Player.saveData to the profile file.
    /// </summary>
    public static void SaveCurrentProfile()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream lStream = File.Create(ProfilePath()))
        {
            new BinaryFormatter().Serialize(lStream, s_Player.saveData);
        }
    }
}

/// <summary>
/// What the player has on one difficulty.
/// </summary>
[System.Serializable]
public class s_DifficultyData
{
    public int mana = 0;
    public List<int> wildCards = new List<int>();
    // Progress of the four bonuses, 0..1.
    public float[] bonuses = new float[4];
    public int cardsUnfreezed = 0;
    public int burnedCardsBlowOuts = 0;
    public int combo5count = 0;
    public int manaCollected = 0;
    public int cardsUnrooted = 0;
    public int wallsDestroyed = 0;
    // Stars won on each level.
    public List<int> stars = new List<int>();
    // The value of each building upgrade, 0 where none was made.
    public List<float> upgrades = new List<float>();
    // For each level, which cards of each group have been matched.
    public Dictionary<int, bool[][]> matchedCards = new Dictionary<int, bool[][]>();
}
