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

    /// <summary>
    /// Reads the profile file into s_Player.saveData, when there is one.
    /// </summary>
    public static void LoadCurrentProfile()
    {
        if (File.Exists(ProfilePath()))
        {
            using (FileStream lStream = File.OpenRead(ProfilePath()))
            {
                s_Player.saveData = (s_SaveData)new BinaryFormatter().Deserialize(lStream);
            }
        }
    }
}
