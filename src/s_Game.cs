using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level screen: its parts, the score and the rules that the board and the deck share.
/// </summary>
public class s_Game : MonoBehaviour
{
    public static s_Game instance = null;

    public s_Deck sDeck;
    public s_Gui sGui;
    public s_Results sResults;
    public s_Undo sUndo;
    public s_WildCards sWildCards;

    public int combo = 0;
    public float multiplier = 1f;
    public int undosLeft = 3;

    public int moneyMax = 0;
    public int manaMax = 0;
    public int moneyCollected = 0;
    public int manaCollected = 0;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Two cards match when their numbers are one apart, 14 and 2 being neighbours; a wild card
    /// matches any card.
    /// </summary>
    public bool CompareCards(s_LevelCard iCardA, s_LevelCard iCardB)
    {
        if ((iCardA.cardInfo.kind == TCardKind.Wild) || (iCardB.cardInfo.kind == TCardKind.Wild))
            return true;

        int lDiff = Mathf.Abs(iCardA.cardInfo.number - iCardB.cardInfo.number);
        return (lDiff == 1) || (lDiff == 12);
    }

    /// <summary>
    /// Shows the combo and the multiplier as they now stand.
    /// </summary>
    public void CheckForCombo(TEventName iEvent)
    {
        sGui.comboCaption.text = combo.ToString();
        sGui.multiplierCaption.text = multiplier.ToString("N1");
    }

    /// <summary>
    /// Turns up to iCount closed board cards face up for the player to see.
    /// </summary>
    public void ShowSomeCards(int iCount)
    {
        List<s_LevelCard> lCards = s_Level.instance.GetClosedLevelCards(false);
        int lCount = Mathf.Min(iCount, lCards.Count);
        for (int i = 0; i < lCount; i++)
        {
            lCards[i].isTurnedOver = true;
            lCards[i].RotateInstant(lCards[i].status, false);
        }
    }

    /// <summary>
    /// Puts iCount new wild cards into the fan and the profile.
    /// </summary>
    public void CreateWildCards(int iCount)
    {
        for (int i = 0; i < iCount; i++)
        {
            int lNumber = s_Level.instance.GetRandomProperNum();
            sWildCards.CreateCard(new TCardInfo(0, lNumber, TCardKind.Wild, false, 0, 0, 0, new TArmor(), false, false, 0), sWildCards.GetLastIndex());
            s_Player.saveData.data[s_Player.saveData.difficulty].wildCards.Add(lNumber);
        }
    }

    /// <summary>
    /// Fills the bonus of that suit.
    /// </summary>
    public void ProgressSuit(int iSuit)
    {
        s_Player.saveData.data[s_Player.saveData.difficulty].bonuses[iSuit] = 1f;
        sGui.bonuses[iSuit].SetProgressInstant(1f);
    }
}
