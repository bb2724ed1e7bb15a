/*
 * Checks the level board: which cards are free, how obstacles hold a card, the random proper
 * number, the effects that change cards along with their undo, and the hints for a skipped move.
 * Each test starts the same fixed board with Scene.Start and reaches cards through Scene.Card by
 * two indices. Play takes a card off by hand, so the board can be recalculated without playing a
 * match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BoardTests
{
    // A board card played away, as a match takes it off the board.
    private static void Play(s_LevelCard iCard)
    {
        iCard.status = TCardStatus.DeckOpened;
        iCard.gameObject.SetActive(false);
    }

    [Fact]
    public void CardsComeFreeAndObstaclesHoldThem()
    {
        Scene.Start();
        s_Level lLevel = s_Level.instance;
        // At the start the key is free but its lock is not.
        Assert.Equal(0, lLevel.GetAvaliableLocks());
        Assert.Equal(1, lLevel.GetAvaliableKeys());

        // The locked card comes free and turns face up at once when the key on it goes.
        Play(Scene.Card(0, 3));
        lLevel.RecalculateClickableObjects(true);
        s_LevelCard lLocked = Scene.Card(0, 0);
        Assert.Equal(TCardStatus.Opened, lLocked.status);
        Assert.True(lLocked.isAvaliable(true));
        Assert.False(lLocked.isAvaliable(false));
        Assert.Equal(1, lLevel.GetAvaliableLocks());
        // Freeing the lock does not free (0, 1), which still has (0, 4) on it.
        Assert.False(Scene.Card(0, 1).Clickable);

        // The middle card needs both cards on it gone, and then turns over in time.
        Play(Scene.Card(0, 4));
        lLevel.RecalculateClickableObjects(false);
        Assert.True(Scene.Card(0, 1).isRotating);
        Host.Settle();
        Assert.Equal(TCardStatus.Opened, Scene.Card(0, 1).status);
        // Once settled, the turn ends at 0 degrees about y.
        Assert.Equal(0f, Scene.Card(0, 1).transform.eulerAngles.y);

        List<Action<s_LevelCard>> lObstacles = new List<Action<s_LevelCard>>
        {
            c => c.cardInfo.blocked = 1, c => c.cardInfo.burned = true, c => c.cardInfo.wall = 1,
            c => c.cardInfo.wrapped = true, c => c.cardInfo.rooted = 1, c => c.cardInfo.armor.suits = 1
        };
        foreach (Action<s_LevelCard> lObstacle in lObstacles)
        {
            s_LevelCard lCard = Scene.Card(2, 4);
            // The next pass expects the card to be free again, so this restore relies on lFree
            // holding the values from before the obstacle.
            TCardInfo lFree = lCard.cardInfo;
            Assert.True(lCard.isAvaliable(false));
            lObstacle(lCard);
            // Every obstacle makes isAvaliable(false) fail, while isAvaliable(true) still passes.
            Assert.False(lCard.isAvaliable(false));
            Assert.True(lCard.isAvaliable(true));
            lCard.cardInfo = lFree;
        }
        Assert.Equal(3, lLevel.GetOpenedSimpleCards(null).Count);
        // Of the three open simple cards, the card in the list given is left out, leaving (0, 1)
        // and (0, 2).
        Assert.Equal(new[] { Scene.Card(0, 1), Scene.Card(0, 2) }, lLevel.GetOpenedSimpleCards(new List<s_LevelCard> { Scene.Card(2, 4) }));
    }

    [Fact]
    public void ARandomProperNumberRunsTwoToFourteenOrNeighboursAnOpenCard()
    {
        Scene.Start();
        s_Level lLevel = s_Level.instance;
        Scene.Card(2, 4).cardInfo.number = 14;
        Play(Scene.Card(0, 4));
        // With only the 14 open, the number must neighbour it: 13 below, and 2 above, since the
        // run wraps from 14 to 2.
        for (int i = 0; i < 50; i++)
            Assert.Contains(lLevel.GetRandomProperNum(), new[] { 13, 2 });

        Play(Scene.Card(2, 4));
        HashSet<int> lSeen = new HashSet<int>();
        for (int i = 0; i < 400; i++)
            lSeen.Add(lLevel.GetRandomProperNum());
        // With no open card left, 400 draws cover 2 to 14 inclusive, which is 14 - 2 + 1 = 13
        // values.
        Assert.Equal(13, lSeen.Count);
        Assert.Contains(14, lSeen);
        Assert.DoesNotContain(15, lSeen);
    }

    [Fact]
    public void EffectsChangeTheCardsThatTheyConcern()
    {
        s_Game lGame = Scene.Start();
        s_Level lLevel = s_Level.instance;
        s_LevelCard lCard = Scene.Card(2, 4);

        // Suits 0 and 2 as bits give 1 + 4 = 5.
        lCard.cardInfo.armor.suits = (1 << 0) | (1 << 2);
        List<TUndoArmor> lArmor = lLevel.GetArmoredCards();
        lLevel.FreeArmor(0);
        // Suit 1 is not in the armor, so freeing it changes nothing, and the card stays armored
        // until suit 2 goes.
        lLevel.FreeArmor(1);
        Assert.True(lCard.isArmored());
        lLevel.FreeArmor(2);
        Assert.False(lCard.isArmored());
        lLevel.RestoreArmoredCards(lArmor);
        Assert.Equal(5, lCard.cardInfo.armor.suits);
        lCard.cardInfo.armor = new TArmor();

        lCard.cardInfo.wall = 2;
        lLevel.AttackWallCards(Scene.Card(0, 3));
        // One attack takes off one wall level; only the hit that brings it to 0 counts a wall
        // destroyed.
        Assert.Equal(1, lCard.cardInfo.wall);
        Assert.Equal(0, s_Player.saveData.data[0].wallsDestroyed);
        lLevel.AttackWallCards(Scene.Card(0, 3));
        Assert.Equal(0, lCard.cardInfo.wall);
        Assert.Equal(1, s_Player.saveData.data[0].wallsDestroyed);
        Assert.Null(UnityEngine.Object.FindObjectOfType<s_HummerImpulse>());

        lCard.cardInfo.wrapped = true;
        lLevel.WrapAllCards();
        Assert.True(lCard.isAnimating);
        Host.Settle();
        Assert.Equal(1f, lCard.webRend.color.a);
        lLevel.UnwrapAllCards();
        Assert.False(lCard.cardInfo.wrapped);

        lCard.cardInfo.rooted = 1;
        lLevel.RootAllCards();
        Host.Settle();
        lLevel.UnrootAllCards();
        Assert.Equal(0, lCard.cardInfo.rooted);
        Assert.Equal(1, s_Player.saveData.data[0].cardsUnrooted);

        lCard.cardInfo.blocked = 2;
        List<TUndoBlocked> lBlocked = lLevel.GetBlockedCards();
        // UnBlockCards lowers blocked by one, from 2 to 1, and the undo list brings back 2.
        lLevel.UnBlockCards();
        Assert.Equal(1, lCard.cardInfo.blocked);
        lLevel.RestoreBlockedCards(lBlocked);
        Assert.Equal(2, lCard.cardInfo.blocked);

        // An opened wild card goes into the fan and the profile.
        s_LevelCard lWild = Scene.Card(2, 3);
        lLevel.CollectAllOpenedWildCards();
        Host.Settle();
        Assert.Equal(TCardStatus.WildInDeck, lWild.status);
        Assert.Equal(lGame.sWildCards.transform, lWild.transform.parent);
        Assert.Equal(new[] { lWild.cardInfo.number }, s_Player.saveData.data[0].wildCards);
        Assert.Equal(14, lLevel.GetLevelCardsLeft());
        lGame.sUndo.Undo();
        Host.Settle();
        // Undo puts the same card object back at its board place, reopened, and takes its number
        // back out of the profile.
        Assert.Equal(lWild, Scene.Card(2, 3));
        Assert.Equal(TCardStatus.Opened, lWild.status);
        Assert.Empty(s_Player.saveData.data[0].wildCards);
        Assert.Equal(0, lGame.sWildCards.GetLastIndex());

        lLevel.FinishLevelCardsAnim();
        Host.Settle();
        Assert.Equal(0, lLevel.GetLevelCardsLeft());
    }

    [Fact]
    public void HintsGoToTheFreeCardsThatHaveAMove()
    {
        s_Game lGame = Scene.Start();
        s_Level lLevel = s_Level.instance;
        lGame.sDeck.GetTopCard().cardInfo.number = 14;
        Scene.Card(0, 4).cardInfo.number = 2;
        Scene.Card(2, 4).cardInfo.number = 9;

        lLevel.CheckForSkipedMove();
        // The top card is 14, so the 2 at (0, 4) has a move and is hinted, while the 9 at (2, 4)
        // is not.
        Assert.True(Scene.Card(0, 4).isAnimating);
        Assert.False(Scene.Card(2, 4).isAnimating);
        Assert.True(Scene.Card(2, 3).isAnimating);
        Assert.True(Scene.Card(1, 3).isAnimating);
        Assert.True(Scene.Card(1, 4).isAnimating);
        // No lock is free for the key.
        Assert.False(Scene.Card(0, 3).isAnimating);
        Host.Settle();

        lGame.sDeck.topCards.Clear();
        lLevel.CheckForSkipedMove();
        // Without a top card, the 2 has nothing to follow.
        Assert.False(Scene.Card(0, 4).isAnimating);
        // With no open pile, the shuffle takes the board's simple cards and the deck.
        Assert.Equal(lLevel.GetAllSimpleCards().Count + lGame.sDeck.GetDeckCards().Count, lLevel.GetCardsForShuffle().Count);
    }
}
