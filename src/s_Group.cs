using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One group of board cards; a card lies under the cards of its blockLinks.
/// </summary>
public class s_Group : MonoBehaviour
{
    public List<s_LevelCard> cards = new List<s_LevelCard>();

    /// <summary>
    /// A card is clickable when no card of its blockLinks is still on the board. A closed card
    /// that comes free turns face up, at once when iInstant is set.
    /// </summary>
    public void RecalculateClickableObjects(bool iInstant)
    {
        int lCount = cards.Count;
        for (int i = 0; i < lCount; i++)
        {
            s_LevelCard lCard = cards[i];
            if (lCard == null)
                continue;

            bool lFree = true;
            int lCountLinks = lCard.blockLinks.Count;
            for (int k = 0; k < lCountLinks; k++)
            {
                s_LevelCard lLink = lCard.blockLinks[k];
                if ((lLink != null) && lLink.gameObject.activeSelf && ((lLink.status == TCardStatus.Closed) || (lLink.status == TCardStatus.Opened)))
                {
                    lFree = false;
                }
            }

            lCard.Clickable = lFree;
            if (lFree && (lCard.status == TCardStatus.Closed) && !lCard.isRotating)
            {
                if (iInstant)
                    lCard.RotateInstant(TCardStatus.Opened, false);
                else
                    StartCoroutine(lCard.IOpen());
            }
        }
    }

    public void RemoveCard(s_LevelCard iCard)
    {
        cards.Remove(iCard);
    }

    /// <summary>
    /// Puts a card back in its place in the group, by its indexInGroup.
    /// </summary>
    public void AddCard(s_LevelCard iCard)
    {
        if (cards.Contains(iCard))
            return;

        int lPlace = 0;
        while ((lPlace < cards.Count) && (cards[lPlace].indexInGroup < iCard.indexInGroup))
            lPlace++;
        cards.Insert(lPlace, iCard);
    }

    public s_LevelCard GetCardByIndexInGroup(int iIndex)
    {
        int lCount = cards.Count;
        for (int i = 0; i < lCount; i++)
        {
            if ((cards[i] != null) && (cards[i].indexInGroup == iIndex))
                return cards[i];
        }
        return null;
    }
}
