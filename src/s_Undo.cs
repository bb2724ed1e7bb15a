/*
 * Keeps a stack of move snapshots and rolls back the most recent one. Add captures a card's
 * status, lock, armor, burn, transform and z, the level's blocked, armored and wrapped card lists,
 * the combo and multiplier, and the card's number and suit. Undo acts only when undos remain, no
 * spider or roots animation is playing, and the top card is present and idle. It restores the
 * shared values, then takes one of four paths: a card-changer entry, a board card whose restored
 * parent is a group, a card back in the closed deck, or a wild card returning to the fan. Each
 * path that completes pops the entry, decrements undosLeft and rechecks combos. ClearAll empties
 * the stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_Undo : MonoBehaviour
{
    /// <summary>
    /// The last element is the newest move. Undo removes only from the end.
    /// </summary>
    private List<TUndoMove> undo = new List<TUndoMove>();


    /// <summary>
    /// Callers must call this before changing the card, because status, lock, armor and transform
    /// are read from the card as it is now.
    /// </summary>
    public void Add( s_LevelCard iCard, s_LevelCard iSavedCard, bool iCardChanger )
    {
        TUndoMove u = new TUndoMove();

            u.cardChanger = iCardChanger;
            u.sLevCard = iCard;
            u.status = iCard.status;
            // Whole-board snapshots; a board undo restores them wholesale.
            u.blockedCards = s_Level.instance.GetBlockedCards();
            u.armoredCards = s_Level.instance.GetArmoredCards();
            u.wrappedCards = s_Level.instance.GetWrappedCards();

            u.locked = iCard.cardInfo.locked;
            u.armor = iCard.cardInfo.armor;
            u.burned = iCard.cardInfo.burned;			
            u.savedCard = iSavedCard;

            // The parent, pose and z are kept for the coroutines that animate the card back.
            u.parent = iCard.transform.parent;
            u.position = iCard.transform.position;
            u.rotation = iCard.transform.rotation;
            u.scale = iCard.transform.localScale;

            u.z = iCard.z;

            u.combo = s_Game.instance.combo;
            u.multiplier = s_Game.instance.multiplier;

            // Number and suit come from iCard. On a card-changer undo they are written onto
            // whatever card is then on top of the deck.
            u.cc_number = iCard.cardInfo.number;
            u.cc_suit = iCard.cardInfo.suit;

        undo.Add( u );
    }

    // вернуть ход
    public void Undo()
    {		
        if(s_Game.instance.undosLeft>0)
        {
            if(!s_Spider.isSpiderAnimNow()&&!s_Roots.isRootsAnimNow())
            {
                int movesCount = undo.Count;
                if(movesCount>0)
                {//roll back move
                    // Peeks at the newest entry without removing it. Removal happens only at the
                    // end of a path that completes.
                    s_LevelCard sLevCard = undo[movesCount-1].sLevCard;

                    // A destroyed or still-animating card, or a wild card's entry while the fan
                    // animates, leaves the entry in place so the same undo can be retried later.
                    if(sLevCard!=null && !sLevCard.isAnimating
                        && !(undo[movesCount-1].status==TCardStatus.WildInDeck && s_Game.instance.sWildCards.isWildAnimationNow))
                    {
                            s_Game.instance.combo = undo[movesCount-1].combo;
                            s_Game.instance.sGui.comboCaption.text = s_Game.instance.combo.ToString();
                            s_Game.instance.multiplier = undo[movesCount-1].multiplier;
                            // The multiplier caption shows one decimal place, so 2 becomes "2.0".
                            s_Game.instance.sGui.multiplierCaption.text = s_Game.instance.multiplier.ToString( "N1" );
                            // Status is restored first, so the DeckClosed and WildInDeck tests
                            // further down check the status recorded at Add time.
                            sLevCard.status = undo[movesCount-1].status;

                            // The parent is restored before the s_Group lookup, so the lookup
                            // finds the card's original group.
                            sLevCard.transform.parent = undo[movesCount-1].parent;

                            sLevCard.cardInfo.locked = undo[movesCount-1].locked;
                            sLevCard.cardInfo.armor = undo[movesCount-1].armor;

                            // A card that is locked again replays its locked idle animation; a
                            // burned card does the same just below.
                            if(sLevCard.cardInfo.locked>0)
                            {
                                Animation anim = sLevCard.lockedObj.GetComponent<Animation>();
                                anim.Play( "card_locked_idle_0" );
                            }

                            sLevCard.cardInfo.burned = undo[movesCount-1].burned;

                            if(sLevCard.cardInfo.burned)
                            {
                                Animation anim = sLevCard.burnedObj.GetComponent<Animation>();
                                anim.Play( "burned_card_idle_0" );
                            }

                            s_Group sGroup = sLevCard.transform.parent.GetComponent<s_Group>();

                            if(undo[movesCount-1].cardChanger)
                            {
                                // The card-changer path rewrites the deck's top card back to the
                                // saved number and suit, with kind Default. If there is no top
                                // card, nothing is popped.
                                s_LevelCard cc_sLevCard = s_Game.instance.sDeck.GetTopCard();
                                if(cc_sLevCard!=null)
                                {
                                    // The freeze flag is lifted only while UpdateCard redraws the
                                    // card, then put back.
                                    bool cc_freezed = cc_sLevCard.cardInfo.freezed;
                                    cc_sLevCard.cardInfo.freezed = false;
                                    cc_sLevCard.cardInfo.number = undo[movesCount-1].cc_number;
                                    cc_sLevCard.cardInfo.suit = undo[movesCount-1].cc_suit;
                                    cc_sLevCard.cardInfo.kind = TCardKind.Default;
                                    cc_sLevCard.UpdateCard();
                                    cc_sLevCard.cardInfo.freezed = cc_freezed;

                                    undo.RemoveAt(movesCount-1);

                                    // Bonus slot 0 is set to 1 in both the save data and its GUI
                                    // meter.
                                    s_Player.saveData.data[s_Player.saveData.difficulty].bonuses[0] = 1f;
                                    s_Game.instance.sGui.bonuses[0].SetProgressInstant( 1f );

                                    s_Game.instance.undosLeft--;
                                    s_Game.instance.sGui.SetUndoButtonCaption( s_Game.instance.undosLeft );

                                    s_Game.instance.CheckForCombo( TEventName.onUndo );

                                    s_Game.instance.sGui.cardsLeftCaption.text = s_Game.instance.sDeck.GetCardsLeft().ToString();
                                }
                            }
                            else if(sGroup!=null)
                            {
                                // The card rejoins its group only if it was unlocked at Add time,
                                // is not blocked now, and was not burned.
                                if(undo[movesCount-1].locked<=0&&!sLevCard.isBlocked())
                                {
                                    if(!undo[movesCount-1].burned)
                                    {
                                        sGroup.AddCard( sLevCard );
                                    }
                                }

                                s_Level.instance.RestoreBlockedCards( undo[movesCount-1].blockedCards );
                                s_Level.instance.RestoreArmoredCards( undo[movesCount-1].armoredCards );
                                s_Level.instance.RestoreWrappedCards( undo[movesCount-1].wrappedCards );

                                // Only plain cards animate back. Locked or burned cards are
                                // redrawn in place, and torch or fire cards reappear at once. In
                                // both cases the partner saved card is reactivated as Opened.
                                if(undo[movesCount-1].locked<=0&&!undo[movesCount-1].burned
                                    &&(sLevCard.cardInfo.kind!=TCardKind.Torch)&&(sLevCard.cardInfo.kind!=TCardKind.Fire) )
                                {
                                    StartCoroutine( sLevCard.IUndoLevelCard( undo[movesCount-1] ) );
                                }
                                else
                                {
                                    if(undo[movesCount-1].locked>0||undo[movesCount-1].burned)
                                    {
                                        sLevCard.UpdateCard();
                                        if(undo[movesCount-1].savedCard!=null)
                                        {
                                            undo[movesCount-1].savedCard.gameObject.SetActive( true );
                                            undo[movesCount-1].savedCard.status = TCardStatus.Opened;
                                        }
                                    }
                                    else if(sLevCard.cardInfo.kind==TCardKind.Torch || sLevCard.cardInfo.kind==TCardKind.Fire)
                                    {
                                        sLevCard.gameObject.SetActive( true );
                                        sLevCard.status = TCardStatus.Opened;
                                        sLevCard.UpdateCard ();
                                        if(undo[movesCount-1].savedCard!=null)
                                        {
                                            undo[movesCount-1].savedCard.gameObject.SetActive( true );
                                            undo[movesCount-1].savedCard.status = TCardStatus.Opened;
                                        }
                                        // Undoing a torch or fire move shows the spider again
                                        // instantly.
                                        if(s_Spider.instance!=null)
                                        {
                                            s_Spider.instance.gameObject.SetActive( true );
                                            s_Spider.instance.InstantShow();
                                        }
                                    }
                                }

                                // A wild card leaves the fan (z set to 500); any other card leaves
                                // the top of the deck, and the top pile is re-sorted.
                                if(sLevCard.cardInfo.kind==TCardKind.Wild)
                                {
                                    sLevCard.UpdateZ( 500 );
                                    s_Game.instance.sWildCards.RemoveCard( sLevCard );
                                }
                                else
                                {
                                    s_Game.instance.sDeck.RemoveFromTop( sLevCard );
                                    s_Game.instance.sDeck.SortTopDeck();
                                }

                                // The card now on top of the deck becomes the opened one.
                                s_LevelCard sTopCard = s_Game.instance.sDeck.GetTopCard();
                                if(sTopCard!=null)
                                {
                                    sTopCard.status = TCardStatus.DeckOpened;
                                }

                                s_Level.instance.RecalculateClickableObjects( false );
                                undo.RemoveAt( movesCount-1 );

                                s_Game.instance.undosLeft--;
                                s_Game.instance.sGui.SetUndoButtonCaption( s_Game.instance.undosLeft );
                                s_Game.instance.CheckForCombo( TEventName.onUndo );

                                s_Game.instance.sGui.comboCaption.text = s_Game.instance.combo.ToString();
                            }
                            else if(sLevCard.status==TCardStatus.DeckClosed)
                            {
                                // This is checked before AddToDeck, so it tests whether the deck
                                // was empty before this card returns.
                                if(s_Game.instance.sDeck.GetCardsLeft()<=0)
                                {
                                    s_Game.instance.sGui.ButtonFade( s_Game.instance.sGui.finishButton, false, 1.5f );
                                }
                                s_Game.instance.sDeck.AddToDeck( sLevCard );
                                StartCoroutine( sLevCard.IUndoDeckCard( undo[movesCount-1] ) );

                                s_Game.instance.sDeck.RemoveFromTop( sLevCard );
                                s_Level.instance.RecalculateClickableObjects( false );
                                s_Game.instance.sDeck.SortTopDeck();
                                undo.RemoveAt( movesCount-1 );

                                s_Game.instance.undosLeft--;
                                s_Game.instance.sGui.SetUndoButtonCaption( s_Game.instance.undosLeft );
                                s_Game.instance.CheckForCombo( TEventName.onUndo );

                                s_Game.instance.sGui.cardsLeftCaption.text = s_Game.instance.sDeck.GetCardsLeft().ToString();
                            }
                            else if(sLevCard.status==TCardStatus.WildInDeck && !s_Game.instance.sWildCards.isWildAnimationNow)
                            {
                                // The fan's last position and rotation depend on the fan's current
                                // count, so they are read before AddToDeck grows the list. Reading
                                // them afterwards would target the slot one further along.
                                StartCoroutine( sLevCard.IUndoWildCard( undo[movesCount-1], s_Game.instance.sWildCards.GetLastPosition(), s_Game.instance.sWildCards.GetLastRotation() ) );
                                s_Game.instance.sWildCards.AddToDeck( sLevCard );
                                s_Game.instance.sDeck.RemoveFromTop( sLevCard );
                                s_Level.instance.RecalculateClickableObjects( false );
                                s_Game.instance.sDeck.SortTopDeck();

                                undo.RemoveAt( movesCount-1 );

                                s_Game.instance.undosLeft--;
                                s_Game.instance.sGui.SetUndoButtonCaption( s_Game.instance.undosLeft );
                                s_Game.instance.CheckForCombo( TEventName.onUndo );
                            }
                    }
                }
            }
        }
    }

    // удаляем ходы
    public void ClearAll()
    {
        undo.Clear();
    }
}
