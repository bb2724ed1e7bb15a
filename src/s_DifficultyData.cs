using System.Collections.Generic;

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
