using UnityEngine;

public static class s_Const
{
    // Seconds a player has for a move.
    public const float moveTime = 30f;
    // Coins that one money mark on a card is worth.
    public const int bonusCoins = 5;
    // The whole deal-in is spread over this many seconds.
    public const float startAnimCardDelay = 1f;
    // Board cards fly in from this far from their place.
    public static readonly Vector3 startAnimStartPosForLevelCards = new Vector3(0f, -10f, 0f);
    public static readonly Vector3 newAwardPosition = new Vector3(0f, 0f, -5f);
}
