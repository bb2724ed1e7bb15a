/*
 * Builds and runs a card layout on a Unity object. Load deserializes a level resource with
 * BinaryFormatter, and LoadFromData replaces every child of this transform with new group and card
 * objects. Start then deals faces to those cards, fills the deck and wild card slots, and starts
 * the deal animation. GenerateCards shuffles a 52-card pool, copies each layout card's kind onto
 * the entry it receives, and passes the following entries to the deck in pool order. The groups
 * array is filled only in GenerateCards, and most other methods scan it, so the queries, the
 * effect passes and the undo snapshot and restore pairs expect Start to have run. Snapshots name a
 * card by group index and position in its group, and the matching Restore methods look cards up by
 * the same pair.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Kind of a card, copied from level data into each layout card and then onto the random info dealt
/// to it; the checks in this class test Default, Axe, Wild, Key, Torch, Fire, Hummer, Water and
/// Scythe.
/// </summary>
public enum TCardKind
{
    Default,
    Torch,
    Key,
    Armor,
    Wild,
    Locked,
    Blocked,
    Fire,
    HalfStone,
    Hummer,
    Water,
    Web,
    Root,
    Burned,
    Axe,
    Scythe,
    Wall
}

/// <summary>
/// All card state lives in child group objects found through tr; this component only builds,
/// queries and updates them.
/// </summary>
public class s_Level:MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it refers to the level whose Start ran last.
	/// </summary>
	public static s_Level instance;
	
	public int level;
	/// <summary>
	/// Track numbers, replaced by the level data's array when the data has one.
	/// </summary>
	public int[] music = new int[]{0, 0, 1};
	public Transform tr;
	/// <summary>
	/// Size of the random pool dealt from; LoadFromData sets it from the data, and GenerateCards
	/// then raises it for difficulty 2 and for the upgrade before dealing.
	/// </summary>
	public int cardsCount = 52;
	/// <summary>
	/// Running count of cards whose deal animation has been scheduled; GenerateCards uses it to
	/// space the start delays and does not reset it first.
	/// </summary>
	public int startAnimCardsCount = 0;

    /// <summary>
    /// Filled in GenerateCards from the child s_Group components, so every method that reads it
    /// needs Start to have run first.
    /// </summary>
    private s_Group[] groups;

    /// <summary>
    /// Cards forced onto the deck in tutorial or fixedCardsAlways mode; LoadFromData copies only
    /// number and suit into it.
    /// </summary>
    public TCardInfo[] deckFixedCards;
    /// <summary>
    /// Dealt in order: layout cards take entries from the front and the deck takes the entries
    /// after them.
    /// </summary>
    public List<TCardInfo> randomCardsInfo = new List<TCardInfo>();

    /// <summary>
    /// Last path segment of the resource that Load read successfully, such as "12" for level 12.
    /// </summary>
    public string fileName = string.Empty;

    /// <summary>
    /// Order matters here: tr must be set before GenerateCards reads the children, and
    /// GenerateCards must fill groups before RecalculateClickableObjects walks them. Input is
    /// blocked here and is not unblocked in this method.
    /// </summary>
    private void Start()
    {
        instance = this;
        
		s_Common.inputIsBlocked = true;
		
		tr = transform;

        GenerateCards();
		RecalculateClickableObjects(true);
        InitializeGameMusic();

        // The deck and GUI animations start only after GenerateCards has filled the deck.
        s_Game.instance.sDeck.StartAnim();
        s_Game.instance.sGui.ShowGui();
	}

    /// <summary>
    /// Fills randomCardsInfo from a shuffled 52-card pool: 4 suits (0..3) times 13 numbers (2..14).
    /// When the tutorial or fixedCardsAlways is on, the first pass through the pool skips cards
    /// equal to a fixed card without counting them, so the result holds iCount entries.
    /// </summary>
    private void InitializeRandomCardsInfo(int iCount)
    {
        List<TCardInfo> lCardsInfo = new List<TCardInfo>(); 

        // The pool is built suit by suit within each number: the suit cycles 0..3 and the number
        // rises after every fourth card, so entries run (0,2), (1,2), (2,2), (3,2), (0,3) and so
        // on up to (3,14).
        int lSuit = 0;
        int lNum = 2;
        for (int i = 0; i < 52; i ++)
        {
            lCardsInfo.Add(
                new TCardInfo(lSuit, lNum, TCardKind.Default, false, 0, 0, 0, new TArmor(), false, false, 0)
            );

            lSuit++;
            if (lSuit> 3)
            {
                lSuit = 0;
                lNum++;
                if (lNum > 14)
                {
                    // Reached only after the 52nd card, when the loop ends, so no entry gets
                    // number 0.
                    lNum = 0;
                }
            }

        }

        // Needs groups already assigned, as GetFixedLevelCards reads it.
        List<TCardInfo> lFixedLevelCards = GetFixedLevelCards();

        randomCardsInfo.Clear();
        F.Shuffle(ref lCardsInfo);
        int lIndex = 0;
        while (randomCardsInfo.Count < iCount)
        {
            // Outside tutorial and fixedCardsAlways the right side is true, so every entry is
            // taken in shuffled order.
            if(!IsInList(lCardsInfo[lIndex], lFixedLevelCards) || ((!s_Player.saveData.tutorial) && (!s_Common.fixedCardsAlways)))
                randomCardsInfo.Add(lCardsInfo[lIndex]);
            lIndex++;
            // A second pass starts when iCount is more than one pass yields; for example, iCount
            // 76 with no skipping takes 52 entries, reshuffles, and takes 24 more, so suit and
            // number pairs repeat.
            if (lIndex >= 52)
            {
                lIndex = 0;
                F.Shuffle(ref lCardsInfo);
                // Clearing the fixed list is what limits skipping to the first pass; it is a local
                // list, so deckFixedCards is untouched.
                lFixedLevelCards.Clear();
            }
        }
    }

    /// <summary>
    /// Deals the pool onto layout and deck. Layout cards take pool entries in group and child
    /// order, and advance only for cards whose ForNumberGeneration is true. The deck takes the next
    /// cardsCount minus consumed entries, and the wild card slots come from save data.
    /// </summary>
    private void GenerateCards()
    {
        if (s_Player.saveData.difficulty == 2)
        {
            // Difficulty 2 adds the gap between the pool size and the layout size: with cardsCount
            // 52 and 28 layout cards it adds 24, giving 76.
            int lCardsCount = cardsCount - getInitialLevelCardsCount();
            cardsCount += lCardsCount;
        }

        // Upgrade 0 adds to the pool size; the cast drops any fraction, so 2.9 adds 2.
        cardsCount += (int)s_Player.GetUpgradeValue(0);

        // Assigned before InitializeRandomCardsInfo, which reads it through GetFixedLevelCards.
        groups = tr.GetComponentsInChildren<s_Group>();
        int lCountGroups = groups.Length;

        InitializeRandomCardsInfo(cardsCount);
        
        int lRandomCardIndex = 0;

        // Counts every layout card, whether it takes a pool entry or not, and later divides the
        // start delays.
        int lNumbersCount = 0;

        for (int k = 0; k < lCountGroups; k++)
        {
            // Rebuilt from the hierarchy each time, in GetComponentsInChildren order, which sets
            // each card's position in the group.
            groups[k].cards.Clear();
            s_LevelCard[] lCards = groups[k].GetComponentsInChildren<s_LevelCard>();
            int lCount = lCards.Length;

            // Called once per group with the level, group count, group index and card count,
            // before any card of the group is checked with ThisCardWasMatched.
            s_Player.InitializeMatchedCardGroup(level, lCountGroups, k, lCount);
			
			for (int i = 0; i < lCount; i++)
			{
				lNumbersCount ++;
				
                groups[k].cards.Add(lCards[i]);

                // Wraps to the start when the random pool is shorter than the number of cards
                // dealt, which happens when the layout takes more than cardsCount.
                if (lRandomCardIndex > randomCardsInfo.Count - 1)
                    lRandomCardIndex = 0;

                // Freeze overlays follow the freezed flag set when the layout was loaded.
                groups[k].cards[i].freezedRend_front.gameObject.SetActive(groups[k].cards[i].cardInfo.freezed);
                groups[k].cards[i].freezedRend_back.gameObject.SetActive(groups[k].cards[i].cardInfo.freezed);
                
                // The entry is read, given the layout card's kind and stored back, so the card
                // keeps its loaded kind but gets the pool's suit and number.
                TCardInfo lRandomCardInfo = randomCardsInfo[lRandomCardIndex];
                lRandomCardInfo.kind = groups[k].cards[i].cardInfo.kind;
                randomCardsInfo[lRandomCardIndex] = lRandomCardInfo;

				// Only the last card of each group starts clickable.
				groups[k].cards[i].Clickable = (i == (lCount - 1));
				groups[k].cards[i].groupIndex = k;
				// index counts from the end: with 3 cards, i=0 gets 2 and i=2 gets 0. indexInGroup
				// keeps the forward position used by GetCard and the undo lists.
				groups[k].cards[i].index = lCount - i - 1;
                groups[k].cards[i].indexInGroup = i;
                

                groups[k].cards[i].AssignCardInfo(randomCardsInfo[lRandomCardIndex]);
				
                groups[k].cards[i].CreateResources();

                //Collect resources
                s_Game.instance.moneyMax += groups[k].cards[i].money * s_Const.bonusCoins;
                s_Game.instance.manaMax += groups[k].cards[i].mana;

                // Resources of cards already matched in saved progress count as collected; the
                // lookup uses the reversed index.
                if (s_Player.ThisCardWasMatched(level, k, groups[k].cards[i].index))
                {
                    s_Game.instance.moneyCollected += groups[k].cards[i].money * s_Const.bonusCoins;
                    s_Game.instance.manaCollected += groups[k].cards[i].mana;
                }

                // A card that takes no part in number generation leaves the index where it is, so
                // the next card is assigned the same entry.
                if (groups[k].cards[i].ForNumberGeneration())
                    lRandomCardIndex++;
            }
        }
        
        //Initalize Start Anymation
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                // Each card starts a little after the one before it, the whole deal taking
                // startAnimCardDelay.
                float lDelay = ((float)startAnimCardsCount / lNumbersCount) * s_Const.startAnimCardDelay;
                // With 28 layout cards and the field starting at 0, card 14 waits 14/28, half of
                // startAnimCardDelay; the float cast keeps the quotient from being truncated.
                startAnimCardsCount++;

                // Each card's position is saved before its animation coroutine starts.
                groups[i].cards[j].SaveStartPos();
                groups[i].cards[j].InitializeLevelCard();
                StartCoroutine(groups[i].cards[j].IStartAnimation(lDelay, s_Const.startAnimStartPosForLevelCards));
            }
        }

        //Initialize deck
        int lDeckCardsCount = cardsCount - lRandomCardIndex;
        // The deck size is the pool size minus the entries the layout used: 52 with 28 used leaves
        // 24 deck cards, taken from entries 28 to 51. A layout that used the whole pool gets no
        // deck, no fixed cards and no opened top card.
        if (lDeckCardsCount > 0)
        {
            for (int i = 0; i < lDeckCardsCount; i++)
            {
                if (lRandomCardIndex > randomCardsInfo.Count - 1)
                    lRandomCardIndex = 0;

                // The second argument is the deck position, counting up from 0.
                s_Game.instance.sDeck.CreateCard(randomCardsInfo[lRandomCardIndex], i);
                lRandomCardIndex++;
            }

            // Fixed deck cards overwrite the number and suit of deck cards already dealt; kind and
            // other fields stay as dealt.
            if ((s_Player.saveData.tutorial) || (s_Common.fixedCardsAlways))
            {
                if (deckFixedCards != null)
                {
                    int lFixedCardsCount = deckFixedCards.Length;
                    // Capped at the deck size, so extra fixed cards are dropped.
                    if (lFixedCardsCount > lDeckCardsCount)
                        lFixedCardsCount = lDeckCardsCount;

                    List<s_LevelCard> lDeckCards = s_Game.instance.sDeck.GetDeckCards();
                    for (int i = 0; i < lFixedCardsCount; i++)
                    {
                        // Filled from the end of the deck list: deckFixedCards[0] goes to the last
                        // entry and [1] to the one before it, so with 24 deck cards that is
                        // entries 23, 22 and so on.
                        lDeckCards[(lDeckCardsCount - i) - 1].cardInfo.number = deckFixedCards[i].number;
                        lDeckCards[(lDeckCardsCount - i) - 1].cardInfo.suit = deckFixedCards[i].suit;
                        lDeckCards[(lDeckCardsCount - i) - 1].UpdateCard();
                    }

                }
            }

            // Opened after the fixed values are written, so the shown top card already has them.
            s_LevelCard lTopCard = s_Game.instance.sDeck.GetLastDeckCard();
            if (lTopCard != null)
            {
                lTopCard.OpenFromDeckInstant();
            }

        }
        //Initialize wild cards

        int lWildCardsCount = s_Player.saveData.data[s_Player.saveData.difficulty].wildCards.Count;
        for (int i = 0; i < lWildCardsCount; i++)
        {
            // At most 7 wild cards are created, from the first 7 saved ids for the current
            // difficulty; each becomes a Wild card with suit 0 and the id as its number, at slot
            // i.
            if (i < 7)
            {
                int lWildCardId = s_Player.saveData.data[s_Player.saveData.difficulty].wildCards[i];
                s_Game.instance.sWildCards.CreateCard(
                    new TCardInfo(0, lWildCardId, TCardKind.Wild, false, 0, 0, 0, new TArmor(), false, false, 0),
                    i
                );
            }
        }


    }

    /// <summary>
    /// Counts layout cards straight from the hierarchy, since GenerateCards calls it before groups
    /// is assigned; every s_LevelCard under each group counts.
    /// </summary>
    private int getInitialLevelCardsCount()
    {
        int lResult = 0;
        s_Group[] lCardGroups = tr.GetComponentsInChildren<s_Group>();
        int lCountGroups = lCardGroups.Length;
        for (int k = 0; k < lCountGroups; k++)
        {
            s_LevelCard[] lCards = lCardGroups[k].GetComponentsInChildren<s_LevelCard>();
            lResult += lCards.Length;
        }

        return lResult;
    }

    /// <summary>
    /// Forwards to each group; iInstant is passed on unchanged, true from Start and false after
    /// wild cards are collected.
    /// </summary>
    public void RecalculateClickableObjects(bool iInstant)
    {
		int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            // Unity's null check also skips groups whose objects were destroyed.
            if (groups[i] != null)
            {
                groups[i].RecalculateClickableObjects(iInstant);
            }
        }
    }

    
    /// <summary>
    /// Asks every group to remove the card, so the caller need not know which group holds it.
    /// </summary>
    public void RemoveFromGroups(s_LevelCard iLevCard)
    {
        int lCountGroups = groups.Length;
        
        for (int i = 0; i < lCountGroups; i++)
        {
            if (groups[i] != null)
            {
                groups[i].RemoveCard(iLevCard);
            }
        }

    }

    /// <summary>
    /// Plays the skipped animation on each available layout card that had a move this turn: one
    /// matching the deck top card, or a special kind that could act. The availability counts are
    /// taken once, before the scan. With no deck top card nothing is shown.
    /// </summary>
    public void CheckForSkipedMove()
    {
        int lAvaliableLocks = GetAvaliableLocks();
        int lAvaliableTorches = GetAvaliableTorches();
        int lAvaliableFireCards = GetAvaliableFireCards();
        int lAvaliableBurnedCards = GetAvaliableBurnedCards();

        s_LevelCard lDeckTopCard = s_Game.instance.sDeck.GetTopCard();

        if (lDeckTopCard != null)
        {
            int lCountGroups = groups.Length;

            for (int i = 0; i < lCountGroups; i++)
            {
                int lCountCards = groups[i].cards.Count;
                for (int j = 0; j < lCountCards; j++)
                {
                    s_LevelCard lLevelCard = groups[i].cards[j];
                    if ((lLevelCard != null) && (lLevelCard.isAvaliable(false)))
                    {
                        // The first matching case wins, so a card that matches the top card is
                        // never tested for its kind.
                        if (s_Game.instance.CompareCards(lLevelCard, lDeckTopCard))
                        {
                            //Show match moves skipped
                            StartCoroutine(lLevelCard.ISkipedAnim(true));
                        }
                        else
                        if (lLevelCard.cardInfo.kind == TCardKind.Wild)
                        {
                            //Show move wild cards skiped
                            StartCoroutine(lLevelCard.ISkipedAnim(true));
                        }
                        else
                        if ((lAvaliableLocks > 0) && (lLevelCard.cardInfo.kind == TCardKind.Key))
                        {
                            //Show move locks skipped
                            StartCoroutine(lLevelCard.ISkipedAnim(false));
                        }
                        else
                        if ((lAvaliableTorches > 0) && (lLevelCard.cardInfo.kind == TCardKind.Fire))
                        {
                            // Fire and Torch are checked against each other's count: a Fire card
                            // counts if a Torch is available, and a Torch counts if a Fire card
                            // is. Of all the cases, only the Key case passes false to ISkipedAnim.
                            StartCoroutine(lLevelCard.ISkipedAnim(true));
                        }
                        else
                        if ((lAvaliableFireCards > 0) && (lLevelCard.cardInfo.kind == TCardKind.Torch))
                        {
                            StartCoroutine(lLevelCard.ISkipedAnim(true));
                        }
                        else
                        if (lLevelCard.cardInfo.kind == TCardKind.Hummer)
                        {
                            // Hummer and Scythe cards count as a skipped move whenever they are
                            // available, with no count needed.
                            StartCoroutine(lLevelCard.ISkipedAnim(true));
                        }
                        else
                        if ((lAvaliableBurnedCards > 0) && (lLevelCard.cardInfo.kind == TCardKind.Water))
                        {
                            // Water counts only while a burned card is available.
                            StartCoroutine(lLevelCard.ISkipedAnim(true));
                        }
                        else
                        if (lLevelCard.cardInfo.kind == TCardKind.Scythe)
                        {
                            StartCoroutine(lLevelCard.ISkipedAnim(true));
                        }
                    }
                }
            }


        }
    }

    /// <summary>
    /// Collects the layout cards marked fixed plus the fixed deck cards. The layout cards are read
    /// from the hierarchy, as groups' cards are empty until GenerateCards fills them.
    /// </summary>
    private List<TCardInfo> GetFixedLevelCards()
    {
        List<TCardInfo> lResults = new List<TCardInfo>();

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            s_LevelCard[] lCards = groups[i].GetComponentsInChildren<s_LevelCard>();
            int lCountCards = lCards.Length;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = lCards[j];
                // Each fixed card's info holds the number and suit that LoadFromData copied from
                // the level data.
                if ((lLevelCard != null) && (lLevelCard.fixedCard))
                {
                    lResults.Add(lLevelCard.cardInfo);
                }
            }
        }

        if (deckFixedCards != null)
        {
            int lCountFixedCards = deckFixedCards.Length;
            for (int i = 0; i < lCountFixedCards; i++)
            {
                lResults.Add(deckFixedCards[i]);
            }
        }

        return lResults;
    }

    /// <summary>
    /// Compares number and suit only; kind and other fields are ignored, and a null or empty list
    /// gives false.
    /// </summary>
    private bool IsInList(TCardInfo iElement, List<TCardInfo> iList)
    {
        if (iList != null)
        {
            if (iList.Count > 0)
            {
                int lCountElements = iList.Count;
                for (int i = 0; i < lCountElements; i++)
                {
                    if (iList[i].number == iElement.number)
                    {
                        if (iList[i].suit == iElement.suit)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// iIndex is the position in the group's card list, the same as indexInGroup, not the reversed
    /// index; an out-of-range group or index gives null.
    /// </summary>
    public s_LevelCard GetCard(int iGroup, int iIndex)
    {
        s_LevelCard lResult = null;

        if (groups.Length > iGroup)
        {
            if (groups[iGroup] != null)
            {
                if (groups[iGroup].cards.Count > iIndex)
                {
                    lResult = groups[iGroup].cards[iIndex];
                }
            }
        }

        return lResult;
    }

    /// <summary>
    /// Counts cards whose own active flag is set; activeSelf ignores the parent's state.
    /// </summary>
    public int GetLevelCardsLeft()
    {
        int lResult = 0;

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard != null) && (lLevelCard.gameObject.activeSelf))
                {
                    lResult ++;
                }
            }
        }

        return lResult;
    }

    /// <summary>
    /// Counts active Wild cards whether or not they are available.
    /// </summary>
    public int GetLevelWildCardsCount()
    {
        int lResult = 0;

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard != null) && (lLevelCard.gameObject.activeSelf))
                {
                    if (lLevelCard.cardInfo.kind == TCardKind.Wild)
                    {
                        lResult++;
                    }
                }
            }
        }

        return lResult;
    }

    /// <summary>
    /// Counts active cards with a lock value above 0 that pass isAvaliable(true), unlike the key,
    /// torch and fire counts, which pass false.
    /// </summary>
    public int GetAvaliableLocks()
    {
        int lResult = 0;

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.gameObject.activeSelf) && (lLevelCard.isAvaliable(true)))
                {
                    if (lLevelCard.cardInfo.locked > 0)
                    {
                        lResult++;
                    }
                }
            }
        }

        return lResult;
    }

    /// <summary>
    /// Same scan as GetAvaliableLocks, counting burned cards instead.
    /// </summary>
    public int GetAvaliableBurnedCards()
    {
        int lResult = 0;

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.gameObject.activeSelf) && (lLevelCard.isAvaliable(true)))
                {
                    if (lLevelCard.cardInfo.burned)
                    {
                        lResult++;
                    }
                }
            }
        }

        return lResult;
    }

    /// <summary>
    /// Counts active Key cards that pass isAvaliable(false); GetAvaliableTorches and
    /// GetAvaliableFireCards below do the same for their kinds.
    /// </summary>
    public int GetAvaliableKeys()
    {
        int lResult = 0;

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.gameObject.activeSelf) && (lLevelCard.isAvaliable(false)))
                {
                    if (lLevelCard.cardInfo.kind == TCardKind.Key)
                    {
                        lResult ++;
                    }
                }
            }
        }

        return lResult;
    }

    public int GetAvaliableTorches()
    {
        int lResult = 0;

        int lCountGroups = groups.Length; 
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.gameObject.activeSelf) && (lLevelCard.isAvaliable(false)))
                {
                    if (lLevelCard.cardInfo.kind == TCardKind.Torch)
                    {
                        lResult++;
                    }
                }
            }
        }

        return lResult;

    }

    public int GetAvaliableFireCards()
    {
        int lResult = 0;

        int lCountGroups = groups.Length;
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.gameObject.activeSelf) && (lLevelCard.isAvaliable(false)))
                {
                    if (lLevelCard.cardInfo.kind == TCardKind.Fire)
                    {
                        lResult ++;
                    }
                }
            }
        }

        return lResult;

    }

    /// <summary>
    /// Returns closed cards that are not force rotated, animating, rotating or turned over; freezed
    /// cards are left out only when excludeFreezed is true.
    /// </summary>
    public List<s_LevelCard> GetClosedLevelCards(bool excludeFreezed)
    {
        List<s_LevelCard> lResults = new List<s_LevelCard>();

        int lCountGroups = groups.Length;
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.status == TCardStatus.Closed) && (!lLevelCard.forceRotated) && (!lLevelCard.isAnimating && !lLevelCard.isRotating && !lLevelCard.isTurnedOver))
                {
                    if ((!lLevelCard.cardInfo.freezed) || (!excludeFreezed))
                    {
                        lResults.Add(lLevelCard);
                    }
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Narrows the GetClosedLevelCards rule to Default cards with no lock, block, wall, burn or
    /// armor; withoutDrop also drops any card carrying mana or money.
    /// </summary>
    public List<s_LevelCard> GetClosedSimpleLevelCards(bool excludeFreezed, bool withoutDrop)
    {
        List<s_LevelCard> lResults = new List<s_LevelCard>();

        int lCountGroups = groups.Length;
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.status == TCardStatus.Closed) && (!lLevelCard.forceRotated) && (!lLevelCard.isAnimating && !lLevelCard.isRotating && !lLevelCard.isTurnedOver))
                {
                    if ((!lLevelCard.cardInfo.freezed) || (!excludeFreezed))
                    {
                        if ((lLevelCard.cardInfo.kind == TCardKind.Default) && (lLevelCard.cardInfo.locked <= 0) && (lLevelCard.cardInfo.blocked <= 0) && (lLevelCard.cardInfo.wall <= 0) && (!lLevelCard.cardInfo.burned) && (!lLevelCard.isArmored()))
                        { 
                            if ((!withoutDrop) || ((lLevelCard.mana <= 0) && (lLevelCard.money <= 0)))
                            {
                                lResults.Add(lLevelCard);
                            }
                        }
                    }
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Finds cards that list iCard in their blockLinks; a card with two links to iCard appears
    /// twice.
    /// </summary>
    public List<s_LevelCard> GetBlockedByThisCard(s_LevelCard iCard)
    {
        List<s_LevelCard> lResults = new List<s_LevelCard>();

        int lCountGroups = groups.Length;
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];

                int lCountBlockLinks = lLevelCard.blockLinks.Count;
                for (int k = 0; k < lCountBlockLinks; k++)
                {
                    if (lLevelCard.blockLinks[k] == iCard)
                    {
                        lResults.Add(lLevelCard);
                    }
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Delays by position inside each group, so groups animate side by side: the third card of
    /// every group starts after 0.7 s.
    /// </summary>
    public void FinishLevelCardsAnim()
    {
        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;

            for (int j = 0; j < lCountCards; j++)
            {
                groups[i].cards[j].SaveStartPos();
                StartCoroutine(groups[i].cards[j].IFinishAnim(j * 0.35f));
            }
        }
    }

    /// <summary>
    /// Calls UnBlock on every non-null card; whether a card changes is up to UnBlock.
    /// </summary>
    public void UnBlockCards()
    {
        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                if (groups[i].cards[j] != null)
                {
                    groups[i].cards[j].UnBlock();
                }
            }
        }

    }

    /// <summary>
    /// Only spawns the impulse effect at the card's position and starts it; the card is used for
    /// nothing else here.
    /// </summary>
    public void AttackWallCards(s_LevelCard hummerCard)
    {
        GameObject lHummerImpulse = Object.Instantiate(s_Prefabs.instance.pEffects.pHummerImpulse, hummerCard.transform.position, Quaternion.identity);
        s_HummerImpulse lHummerImpulseScr = lHummerImpulse.GetComponent<s_HummerImpulse>();
        lHummerImpulseScr.StartImpulse();
    }

    /// <summary>
    /// Passes the suit to every card, and each card decides for itself whether its armor is freed.
    /// </summary>
    public void FreeArmor(int iSuit)
    {
        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                groups[i].cards[j].FreeArmor(iSuit);
            }
        }

    }

    /// <summary>
    /// Starts the wrap coroutine only for cards flagged wrapped, while UnwrapAllCards calls
    /// UnwrapWeb on every card.
    /// </summary>
    public void WrapAllCards()
    {
        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                if (groups[i].cards[j].cardInfo.wrapped)
                {
                    StartCoroutine(groups[i].cards[j].IWrap());
                }
            }
        }

    }

    public void UnwrapAllCards()
    {
        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                groups[i].cards[j].UnwrapWeb();
            }
        }

    }

    /// <summary>
    /// Same split as wrapping: IRoot runs only for cards with rooted above 0, while UnrootAllCards
    /// calls UnrootCard on all cards.
    /// </summary>
    public void RootAllCards()
    {
        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                if (groups[i].cards[j].cardInfo.rooted > 0)
                {
                    StartCoroutine(groups[i].cards[j].IRoot());
                }
            }
        }

    }

    public void UnrootAllCards()
    {
        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                groups[i].cards[j].UnrootCard();
            }
        }

    }

    /// <summary>
    /// Starts each match coroutine without waiting and recalculates clickability straight after,
    /// not instantly; with no opened wild cards it does nothing.
    /// </summary>
    public void CollectAllOpenedWildCards()
    {
        List<s_LevelCard> lOpenedWildCards = GetOpenedWildCards();
        int lCount = lOpenedWildCards.Count;
        if (lCount > 0)
        {
            for (int i = 0; i < lCount; i++)
            {
                StartCoroutine(lOpenedWildCards[i].IMatchWildCard());
            }

            RecalculateClickableObjects(false);
        }
    }

    /// <summary>
    /// Undo snapshot holding the group index, indexInGroup and block value of each card with a
    /// block above 0; RestoreBlockedCards reads the same pair back.
    /// </summary>
    public List<TUndoBlocked> GetBlockedCards()
    {
        List<TUndoBlocked> lResults = new List<TUndoBlocked>();

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lCard = groups[i].cards[j];
                if (lCard.cardInfo.blocked > 0)
                {
                    lResults.Add(new TUndoBlocked(i, lCard.indexInGroup, lCard.cardInfo.blocked));
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Records the armor of each armored card under the same group and indexInGroup key.
    /// </summary>
    public List<TUndoArmor> GetArmoredCards()
    {
        List<TUndoArmor> lResults = new List<TUndoArmor>();

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lCard = groups[i].cards[j];
                if (lCard.isArmored())
                {
                    lResults.Add(new TUndoArmor(i, lCard.indexInGroup, lCard.cardInfo.armor));
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Records only cards that are wrapped, so the stored value is always true.
    /// </summary>
    public List<TUndoWrappedCard> GetWrappedCards()
    {
        List<TUndoWrappedCard> lResults = new List<TUndoWrappedCard>();

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lCard = groups[i].cards[j];
                if (lCard.cardInfo.wrapped)
                {
                    lResults.Add(new TUndoWrappedCard(i, lCard.indexInGroup, lCard.cardInfo.wrapped));
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Undo form of GetWallCards below: the same wall filter, storing the wall value instead of the
    /// card.
    /// </summary>
    public List<TUndoWall> GetWallCardsForUndo()
    {
        List<TUndoWall> lResults = new List<TUndoWall>();

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lCard = groups[i].cards[j];
                if (lCard.cardInfo.wall > 0)
                {
                    lResults.Add(new TUndoWall(i, lCard.indexInGroup, lCard.cardInfo.wall));
                }
            }
        }

        return lResults;
    }

    public List<s_LevelCard> GetWallCards()
    {
        List<s_LevelCard> lResults = new List<s_LevelCard>();

        int lCountGroups = groups.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lCard = groups[i].cards[j];
                if (lCard.cardInfo.wall > 0)
                {
                    lResults.Add(lCard);
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Returns active, available Default or Axe cards, minus any in exclusionList; List.Remove
    /// drops the first equal entry and ignores cards that are not present.
    /// </summary>
    public List<s_LevelCard> GetOpenedSimpleCards(List<s_LevelCard> exclusionList)
    {
        List<s_LevelCard> lResults = new List<s_LevelCard>();

        int lCountGroups = groups.Length;
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.gameObject.activeSelf) && (lLevelCard.isAvaliable(false)))
                {
                    if ((lLevelCard.cardInfo.kind == TCardKind.Default) || (lLevelCard.cardInfo.kind == TCardKind.Axe))
                    {
                        lResults.Add(lLevelCard);
                    }
                }
            }
        }

        if (exclusionList != null)
        {
            int lCountCards = exclusionList.Count;
            for (int i = 0; i < lCountCards; i++)
            {
                lResults.Remove(exclusionList[i]);
            }
        }

        return lResults;
    }

    /// <summary>
    /// Shuffles the candidates and takes the first, returning null when none remain after
    /// exclusion.
    /// </summary>
    public s_LevelCard GetRandomOpenedSimpleCard(List<s_LevelCard> exclusionList)
    {
        s_LevelCard lResult = null;

        List<s_LevelCard> lResults = GetOpenedSimpleCards(exclusionList);
        if (lResults.Count > 0)
        {
            F.Shuffle(ref lResults);
            lResult = lResults[0];
        }

        return lResult;
    }

    /// <summary>
    /// Like GetOpenedSimpleCards without the availability test or exclusions, so covered cards are
    /// included.
    /// </summary>
    public List<s_LevelCard> GetAllSimpleCards()
    {
        List<s_LevelCard> lResults = new List<s_LevelCard>();

        int lCountGroups = groups.Length;
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if (lLevelCard.gameObject.activeSelf)
                {
                    if ((lLevelCard.cardInfo.kind == TCardKind.Default) || (lLevelCard.cardInfo.kind == TCardKind.Axe))
                    {
                        lResults.Add(lLevelCard);
                    }
                }
            }
        }

        return lResults;
    }

    public List<s_LevelCard> GetCardsForShuffle()
    {
        // Deck cards follow the layout cards in the list, and the open top card comes last when it
        // is added.
        List<s_LevelCard> lResults = GetAllSimpleCards();
        lResults.AddRange(s_Game.instance.sDeck.GetDeckCards());
        s_LevelCard lTopCard = s_Game.instance.sDeck.GetTopCard();
        // No open pile, or a deck top card with number 15, adds nothing to the shuffle set.
        if (lTopCard != null && lTopCard.cardInfo.number != 15)
            lResults.Add(lTopCard);
        return lResults;
    }

    /// <summary>
    /// Requires active, isAvaliable(true), status Opened and kind Wild all at once.
    /// </summary>
    public List<s_LevelCard> GetOpenedWildCards()
    {
        List<s_LevelCard> lResults = new List<s_LevelCard>();

        int lCountGroups = groups.Length;
        for (int i = 0; i < lCountGroups; i++)
        {
            int lCountCards = groups[i].cards.Count;
            for (int j = 0; j < lCountCards; j++)
            {
                s_LevelCard lLevelCard = groups[i].cards[j];
                if ((lLevelCard.gameObject.activeSelf) && (groups[i].cards[j].isAvaliable(true)) && 
                    (groups[i].cards[j].status == TCardStatus.Opened) && (groups[i].cards[j].cardInfo.kind == TCardKind.Wild))
                {
                    lResults.Add(lLevelCard);
                }
            }
        }

        return lResults;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so the fallback 2..15 gives 2..14. With an open
    /// simple card, the result is one step above or below that card's number, wrapping 1 to 14 and
    /// 15 to 2. For example, 14 becomes 13 or 2.
    /// </summary>
    public int GetRandomProperNum()
    {
        int lRndNum = Random.Range(2, 15);

        // Shuffling makes lLevelCards[0] a random open simple card.
        List<s_LevelCard> lLevelCards = GetOpenedSimpleCards(null);
        F.Shuffle(ref lLevelCards);

        // Float Range, so the sign decides up or down with about even odds.
        float lRandomMode = Random.Range(-1f, 1f);

        if (lLevelCards.Count > 0)
        {
            if (lRandomMode >= 0)
                lRndNum = lLevelCards[0].cardInfo.number + 1;
            else
                lRndNum = lLevelCards[0].cardInfo.number - 1;
        }

        if (lRndNum < 2)
            lRndNum = 14;
        else
        if (lRndNum > 14)
            lRndNum = 2;

        return lRndNum;

    }

    /// <summary>
    /// Writes each recorded block value back to the card at its group and indexInGroup and
    /// refreshes it; cards missing from the list keep their current value, and a card that is not
    /// found is skipped.
    /// </summary>
    public void RestoreBlockedCards(List<TUndoBlocked> iBlockedCards)
    {
        int lCountBlockedCards = iBlockedCards.Count;
        for (int i = 0; i < lCountBlockedCards; i++)
        {
            int lGroupIndex = iBlockedCards[i].group;
            int lCardIndex = iBlockedCards[i].index;
            int lValue = iBlockedCards[i].blocked;

            s_LevelCard lCard = groups[lGroupIndex].GetCardByIndexInGroup(lCardIndex);
            if (lCard != null)
            {
                lCard.cardInfo.blocked = lValue;
                lCard.UpdateCard();
            }
        }
    }

    /// <summary>
    /// Same lookup as RestoreBlockedCards, writing the recorded armor back.
    /// </summary>
    public void RestoreArmoredCards(List<TUndoArmor> iArmoredCards)
    {
        int lCountArmoredCards = iArmoredCards.Count;
        for (int i = 0; i < lCountArmoredCards; i++)
        {
            int lGroupIndex = iArmoredCards[i].group;
            int lCardIndex = iArmoredCards[i].index;
            TArmor lArmor = iArmoredCards[i].armor;

            s_LevelCard lCard = groups[lGroupIndex].GetCardByIndexInGroup(lCardIndex);
            if (lCard != null)
            {
                lCard.cardInfo.armor = lArmor;
                lCard.UpdateCard();
            }
        }

    }
    
    public void RestoreWrappedCards(List<TUndoWrappedCard> iWrappedCards)
    {
        int lCountWrappedCards = iWrappedCards.Count;
        for (int i = 0; i < lCountWrappedCards; i++)
        {
            int lGroupIndex = iWrappedCards[i].group;
            int lCardIndex = iWrappedCards[i].index;
            bool lValue = iWrappedCards[i].wrapped;

            s_LevelCard lCard = groups[lGroupIndex].GetCardByIndexInGroup(lCardIndex);
            if (lCard != null)
            {
                lCard.cardInfo.wrapped = lValue;

                // A restored wrap also resets the web renderer to opaque white, whatever color it
                // had before.
                if (lCard.cardInfo.wrapped)
                    if (lCard.webRend != null)
                        lCard.webRend.color = new Color(1f, 1f, 1f, 1f);

                lCard.UpdateCard();
            }
        }
    }

    /// <summary>
    /// Same lookup again, writing the recorded wall value back.
    /// </summary>
    public void RestoreWallCards(List<TUndoWall> iWallCards)
    {
        int lCountWallCards = iWallCards.Count;

        for (int i = 0; i < lCountWallCards; i++)
        {
            int lGroupIndex = iWallCards[i].group;
            int lCardIndex = iWallCards[i].index;
            int lWall = iWallCards[i].wall;

            s_LevelCard lCard = groups[lGroupIndex].GetCardByIndexInGroup(lCardIndex);
            if (lCard != null)
            {
                lCard.cardInfo.wall = lWall;
                lCard.UpdateCard();
            }
        }
    }

    /// <summary>
    /// Starts playback only when a music object exists, and does nothing otherwise.
    /// </summary>
    private void InitializeGameMusic()
    {
        s_MusicAndAmbience lMusicAndAmbience = s_MusicAndAmbience.instance;
        if (lMusicAndAmbience != null)
            lMusicAndAmbience.StartPlaying();
    }

    /// <summary>
    /// Refreshes every s_Card under the game object, then the deck's cards; with no game instance
    /// it does nothing.
    /// </summary>
    public void UpdateCardsBacks()
    {
        if (s_Game.instance != null)
        {
            s_Card[] lCards = s_Game.instance.GetComponentsInChildren<s_Card>();
            if (lCards != null)
            {
                int lCountCards = lCards.Length;
                for (int i = 0; i < lCountCards; i++)
                {
                    lCards[i].UpdateCard();
                }
            }

            s_Game.instance.sDeck.UpdateAllDeckCards();
        }
    }

    public void Load(int iLocation, int iLevel)
    {
        // For location 3, level 12 the resource path is "Locations/Location_3/12"; the level data
        // is read from the TextAsset's bytes with BinaryFormatter.
        string lFilePath = string.Format("Locations/Location_{0}/{1}", iLocation, iLevel);

        TextAsset lFilePart = Resources.Load(lFilePath) as TextAsset;
        
        Stream lFileStream = new System.IO.MemoryStream(lFilePart.bytes);

        BinaryFormatter lBinFormatter = new BinaryFormatter();

        try
        {
            s_levelData lLevelData = (s_levelData)lBinFormatter.Deserialize(lFileStream);
            LoadFromData(lLevelData);
            // level and fileName are set only after LoadFromData returns, so a failure leaves
            // their previous values, though LoadFromData may already have replaced part of the
            // scene.
            level = iLevel;

            fileName = Path.GetFileName(lFilePath);
        }
        catch (System.Exception)
        {
            // Errors are only logged; the caller gets no signal.
            Debug.Log("error loading ''" + lFilePath + "''");
        }

        // The stream is closed whether or not deserializing failed.
        lFileStream.Close();
    }

    /// <summary>
    /// Replaces the layout under this transform with objects built from the data and tallies counts
    /// for the editor log. Card number and suit are loaded only for fixed cards; the rest are dealt
    /// later in GenerateCards.
    /// </summary>
    private void LoadFromData(s_levelData iData)
    {
        int lMana = 0;
        int lMoney = 0;

        int lCardsCount = 0;
        int lLocks = 0;
        int lBlocked = 0;
        int lFreezed = 0;
        int lBurned = 0;
        int lRooted = 0;
        int lWalls = 0;

        cardsCount = iData.cardsCount;

        // Outside play mode the level number comes from the data's testLevel; in play mode Load
        // sets it after this method returns.
        if (!Application.isPlaying)
        {
            this.level = iData.testLevel;
        }

        // Prefabs are looked up in the scene rather than through s_Prefabs.instance, which
        // AttackWallCards uses.
        s_Prefabs lPrefabs = FindObjectOfType<s_Prefabs>();

        // Copied element by element; with no music array the previous tracks stay.
        if (iData.music != null)
        {
            int lTracksCount = iData.music.Length;
            this.music = new int[lTracksCount];
            for (int i = 0; i < lTracksCount; i++)
            {
                this.music[i] = iData.music[i];
            }
        }

        
        //Load level
        DestroyAllGroups();
		
		// Runs after the old children are destroyed, so spider and roots data load into an empty
		// layout.
		s_Spider.LoadFromData(iData);
        s_Roots.LoadFromData(iData);

        int lCountGroups = iData.cards.Length;

        for (int i = 0; i < lCountGroups; i++)
        {
            
            // Groups are placed at the origin; each card's saved values give its own placement.
            GameObject lGroup = Object.Instantiate(lPrefabs.pGroup, new Vector3(0, 0, 0), Quaternion.identity);

            Transform lGroupTr = lGroup.transform;
            lGroupTr.name = "group_" + i;
            lGroupTr.parent = tr;

            int lCountCards = iData.cards[i].Length;
            s_LevelCard[] lCards = new s_LevelCard[lCountCards];

            for (int j = 0; j < lCountCards; j++)
            {
                s_cardData lCard = iData.cards[i][j];

                GameObject lLevelCard = Object.Instantiate(lPrefabs.pLevelCard, lCard.position.vector, Quaternion.identity);
                Transform lLevelCardTr = lLevelCard.transform;
				if (s_Common.editorMode)
				{
                    // In editor mode the card is named after its z value, otherwise plainly
                    // "card".
                    lLevelCardTr.name = lCard.z.ToString();
                }
                else
                {
                    lLevelCardTr.name = "card";
                }

                lLevelCardTr.eulerAngles= lCard.rotation.vector;
                lLevelCardTr.localScale = lCard.scale.vector;

                // Setting parent keeps the world position, rotation and scale, so the saved
                // vectors act as world values.
                lLevelCardTr.parent = lGroupTr;
                lCards[j] = lLevelCard.GetComponent<s_LevelCard>();
                lCards[j].UpdateZ(lCard.z);
                lCards[j].money = lCard.money;
                lCards[j].mana = lCard.mana;
                lCards[j].cardInfo.kind = lCard.kind;
                lCards[j].cardInfo.freezed = lCard.freezed;

                lCards[j].cardInfo.blocked = lCard.blocked;
                lCards[j].cardInfo.armor = lCard.armor;
                lCards[j].cardInfo.wrapped = lCard.wrapped;
                lCards[j].cardInfo.rooted = lCard.rooted;
                lCards[j].cardInfo.locked = lCard.locked;
                lCards[j].cardInfo.wall = lCard.wall;
                lCards[j].cardInfo.burned = lCard.burned;
                lCards[j].status = lCard.status;
                lCards[j].forceRotated = lCard.forceRotated;
                lCards[j].fixedCard = lCard.fixedCard;
                // Only fixed cards keep a saved number and suit; the others keep the prefab's
                // values until GenerateCards deals them.
                if (lCards[j].fixedCard)
                {
                    lCards[j].cardInfo.number = lCard.number;
                    lCards[j].cardInfo.suit = lCard.suit;
                }
				
                lCards[j].UpdateCard();

                lMana += lCards[j].mana;
                lMoney += lCards[j].money;
                // These counters feed only the editor log below.
                if (lCards[j].cardInfo.locked >= 1)
                    lLocks++;
                if (lCards[j].cardInfo.blocked >= 1)
                    lBlocked++;
                if (lCards[j].cardInfo.freezed)
                    lFreezed++;
                if (lCards[j].cardInfo.burned)
                    lBurned++;
                if (lCards[j].cardInfo.rooted >= 1)
                    lRooted++;
                if (lCards[j].cardInfo.wall >= 1)
                    lWalls++;

                lCardsCount ++;
            }

            //Load fixed deck cards
            deckFixedCards = new TCardInfo[0];
            // Rebuilt on every pass of the group loop from the same data, so the result matches a
            // single load; with at least one group it is empty rather than null when the data has
            // none.
            if (iData.deckFixedCards != null)
            {
                int lFixedCardsCount = iData.deckFixedCards.Length;
                deckFixedCards = new TCardInfo[lFixedCardsCount];
                for (int j = 0; j < lFixedCardsCount; j++)
                {
                    // Only number and suit are copied; the other fields keep their default values.
                    deckFixedCards[j].number = iData.deckFixedCards[j].number;
                    deckFixedCards[j].suit = iData.deckFixedCards[j].suit;
                }
            }

            //Scroll all cards again and setup block links
            for (int j = 0; j < lCountCards; j++)
            {
                // A second pass is needed because a link index may point at a card created later
                // in the same group; indexes refer to this group's array only, so links never
                // cross groups.
                s_cardData lCard = iData.cards[i][j];
                

                int lCountBlockLinks = lCard.blockLinksIndexes.Length;
                lCards[j].blockLinks.Clear();

                for (int k = 0; k < lCountBlockLinks; k++)
                {
                    lCards[j].blockLinks.Add(lCards[lCard.blockLinksIndexes[k]]);
                }
            }
        }

        // The tally log is printed only in the editor.
        if (Application.isEditor)
        {
            print(string.Format("Level {0}: Mana = {1}, Money = {2}, Cards = {3}, Locked = {4}, Blocked = {5}, Freezed = {6}, Burned = {7}, Rooted = {8}, Walls = {9},", iData.testLevel, lMana, lMoney, lCardsCount, lLocks, lBlocked, lFreezed, lBurned, lRooted, lWalls));
        }
    }

    /// <summary>
    /// Collects the direct children first and destroys them afterwards, since destroying inside the
    /// loop over tr would change the set being iterated. DestroyImmediate removes them at once,
    /// also outside play mode, so new groups and later child lookups never see the old ones.
    /// </summary>
    private void DestroyAllGroups()
    {
        List<GameObject> lResult = new List<GameObject>();

        foreach (Transform child in tr)
        {
            if (child.parent == tr)
                lResult.Add(child.gameObject);
        }

        foreach (GameObject child in lResult)
        {
            DestroyImmediate(child);
        }




    }

}
