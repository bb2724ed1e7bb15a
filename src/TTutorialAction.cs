/// <summary>
/// Kinds of tutorial step: direct clicks on a button, card, map, deck or roots, or waits for a game
/// event such as a match.
/// </summary>
public enum TTutorialAction
{
    Click,
    ButtonClick,
    CardClick,

    BuyUpgrade,

    MapOpen,
    MapClick,

    DeckClick,

    WaitForMatchCard,
    WaitForTurnDeckCard,
    WaitForManaCollect,
    WaitForShopOpen,
    WaitForShopClose,

    WaitForChainLightningAttack,

    WaitForWildCardMatched,
    WaitForWildCardOpened,
    WildCardClick,
    WaitForCardUnlock,
    WaitForSpiderMatched,
    SpiderClick,

    RootsClick,

	WaitForSplinterAnimFinished
}
