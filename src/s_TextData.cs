/// <summary>
/// The texts of the awards panel, in award order.
/// </summary>
public static class s_TextData
{
    /// <summary>
    /// Static fields rather than constants, so other code can assign other texts at run time.
    /// </summary>
    public static string awards_title = "Awards";
    public static string awards_buttonBack = "Back";

    /// <summary>
    /// Ten names, as many as the slots of s_SaveData.awards.
    /// </summary>
    public static string[] awardsNames =
    {
        "Mana combo",
        "Stars",
        "Cards unfreezed",
        "Burned cards blow outs",
        "Combo 5 counter",
        "Unlocked upgrades",
        "Total mana collected",
        "Cards unrooted",
        "Walls destroyed",
        "Smallest deck"
    };

    /// <summary>
    /// Keep the same length and order as awardsNames: the two arrays pair up by index.
    /// </summary>
    public static string[] awardsDescriptions =
    {
        "Reach a mana combo",
        "Collect stars",
        "Unfreeze cards",
        "Blow out burned cards",
        "Make combos of 5",
        "Unlock building upgrades",
        "Collect mana",
        "Unroot cards",
        "Destroy walls",
        "Finish a level using few deck cards"
    };
}
