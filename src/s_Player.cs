/// <summary>
/// The player as the game sees it: the profile and the move timer.
/// </summary>
public static class s_Player
{
    public static s_SaveData saveData = new s_SaveData();
    public static float time = 0f;

    private static s_DifficultyData Current()
    {
        return saveData.data[saveData.difficulty];
    }

    public static int GetStarsCollected(int iDifficulty)
    {
        int lResult = 0;
        foreach (int lStars in saveData.data[iDifficulty].stars)
        {
            lResult += lStars;
        }
        return lResult;
    }

    /// <summary>
    /// How many building upgrades were made on that difficulty.
    /// </summary>
    public static int BuildingUpgradesWereMadeCommon(int iDifficulty)
    {
        int lResult = 0;
        foreach (float lValue in saveData.data[iDifficulty].upgrades)
        {
            if (lValue > 0)
                lResult++;
        }
        return lResult;
    }

    public static float GetUpgradeValue(int iIndex)
    {
        if (iIndex < Current().upgrades.Count)
            return Current().upgrades[iIndex];
        return 0f;
    }

    /// <summary>
    /// Makes room in the profile for the matched flags of one group of a level; flags already
    /// there stay while the group keeps its size.
    /// </summary>
    public static void InitializeMatchedCardGroup(int iLevel, int iGroups, int iGroup, int iCards)
    {
        bool[][] lGroups;
        if (!Current().matchedCards.TryGetValue(iLevel, out lGroups) || lGroups.Length != iGroups)
        {
            lGroups = new bool[iGroups][];
            Current().matchedCards[iLevel] = lGroups;
        }
        if (lGroups[iGroup] == null || lGroups[iGroup].Length != iCards)
            lGroups[iGroup] = new bool[iCards];
    }

    public static bool ThisCardWasMatched(int iLevel, int iGroup, int iIndex)
    {
        bool[][] lGroups;
        if (Current().matchedCards.TryGetValue(iLevel, out lGroups) && iGroup < lGroups.Length && lGroups[iGroup] != null && iIndex < lGroups[iGroup].Length)
            return lGroups[iGroup][iIndex];
        return false;
    }
}
