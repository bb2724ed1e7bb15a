using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The closed deck (its last card is the next to open) and the open pile (its last card is on
/// top).
/// </summary>
public class s_Deck : MonoBehaviour
{
    public List<s_LevelCard> deckCards = new List<s_LevelCard>();
    public List<s_LevelCard> topCards = new List<s_LevelCard>();

    // Where the closed deck and the open pile lie, from the deck's own position.
    public Vector3 deckOffset = new Vector3(-1f, 0f, 0f);
    public Vector3 topOffset = new Vector3(1f, 0f, 0f);
    // How far apart the closed cards lie.
    public Vector3 cardStep = new Vector3(0.02f, 0f, 0f);

    public void CreateCard(TCardInfo iCardInfo, int iIndex)
    {
        GameObject lCardObj = Instantiate(s_Prefabs.instance.pDeckCard, transform.position, Quaternion.identity);
        lCardObj.name = "deckCard";
        lCardObj.transform.parent = transform;
        lCardObj.transform.localPosition = deckOffset + cardStep * iIndex;

        s_LevelCard lCard = lCardObj.GetComponent<s_LevelCard>();
        lCard.index = iIndex;
        // Cards of the deck are plain cards, whatever kind the pool entry last took.
        iCardInfo.kind = TCardKind.Default;
        lCard.AssignCardInfo(iCardInfo);
        lCard.RotateInstant(TCardStatus.DeckClosed, true);
        lCard.UpdateZ(iIndex);
        lCard.SaveCardTrStartPosLocal();
        deckCards.Insert(Mathf.Min(iIndex, deckCards.Count), lCard);
    }

    public List<s_LevelCard> GetDeckCards()
    {
        return deckCards;
    }

    public s_LevelCard GetLastDeckCard()
    {
        return deckCards.Count > 0 ? deckCards[deckCards.Count - 1] : null;
    }

    public s_LevelCard GetTopCard()
    {
        return topCards.Count > 0 ? topCards[topCards.Count - 1] : null;
    }

    /// <summary>
    /// Puts a card back onto the closed deck as the next one to open.
    /// </summary>
    public void AddToDeck(s_LevelCard iCard)
    {
        deckCards.Remove(iCard);
        deckCards.Add(iCard);
    }

    public void RemoveFromTop(s_LevelCard iCard)
    {
        topCards.Remove(iCard);
    }

    /// <summary>
    /// Lays the open pile out again, its top card uppermost.
    /// </summary>
    public void SortTopDeck()
    {
        int lCount = topCards.Count;
        for (int i = 0; i < lCount; i++)
        {
            topCards[i].UpdateZ(100 + i);
        }
    }

    public int GetCardsLeft()
    {
        return deckCards.Count;
    }

    public void UpdateAllDeckCards()
    {
        foreach (s_LevelCard lCard in deckCards)
            lCard.UpdateCard();
        foreach (s_LevelCard lCard in topCards)
            lCard.UpdateCard();
    }

    public Vector3 GetAverageDeckPosition()
    {
        int lCount = deckCards.Count;
        if (lCount == 0)
            return transform.position + deckOffset;

        Vector3 lSum = Vector3.zero;
        for (int i = 0; i < lCount; i++)
            lSum += deckCards[i].transform.position;
        return lSum / lCount;
    }

    /// <summary>
    /// Deals the deck in, one card after another; when the board's and the deck's start
    /// animations are over, input is no longer blocked.
    /// </summary>
    public void StartAnim()
    {
        int lCount = deckCards.Count;
        for (int i = 0; i < lCount; i++)
        {
            deckCards[i].SaveStartPos();
            StartCoroutine(deckCards[i].IStartAnimation(((float)i / lCount) * s_Const.startAnimCardDelay, s_Const.startAnimStartPosForLevelCards));
        }
        foreach (s_LevelCard lCard in topCards)
        {
            lCard.SaveStartPos();
            StartCoroutine(lCard.IStartAnimation(s_Const.startAnimCardDelay, s_Const.startAnimStartPosForLevelCards));
        }
        StartCoroutine(IWaitForStartAnimations());
    }

    private IEnumerator IWaitForStartAnimations()
    {
        yield return null;
        while (IsAnyCardAnimating())
            yield return null;

        s_Common.inputIsBlocked = false;
    }

    private bool IsAnyCardAnimating()
    {
        foreach (s_LevelCard lCard in s_Level.instance.GetComponentsInChildren<s_LevelCard>())
        {
            if (lCard.isAnimating)
                return true;
        }
        foreach (s_LevelCard lCard in GetComponentsInChildren<s_LevelCard>())
        {
            if (lCard.isAnimating)
                return true;
        }
        return false;
    }
}
