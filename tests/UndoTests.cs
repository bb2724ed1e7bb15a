/*
 * Checks the undo in s_Game.sUndo. Each test records an entry with Add before making a move by
 * hand, then calls Undo and lets the game settle before checking that cards, captions, the
 * wild-card profile and the undos left are restored. Entries come back newest first. Each Undo
 * that runs spends one of the three undos, and an Undo that cannot run yet keeps its entry and its
 * count.
 */
using UnityEngine;
using Xunit;

public class UndoTests
{
    // A move as the game plays it: the undo entry first, then the card onto the open pile.
    private static void PlayOntoPile(s_Game iGame, s_LevelCard iCard)
    {
        // Add comes first, so the entry is taken while the card still lies in its group.
        iGame.sUndo.Add(iCard, null, false);
        s_Level.instance.RemoveFromGroups(iCard);
        iCard.transform.parent = iGame.sDeck.transform;
        iCard.status = TCardStatus.DeckOpened;
        iGame.sDeck.topCards.Add(iCard);
        iGame.combo++;
        // Recalculating after the move makes card 2 of group 0 available once card 4 has left.
        s_Level.instance.RecalculateClickableObjects(false);
    }

    [Fact]
    public void UndoTakesBackABoardCardADeckCardAndAWildCardInTurn()
    {
        s_SaveData lProfile = new s_SaveData();
        lProfile.data[0].wildCards.AddRange(new[] { 5, 6 });
        s_Game lGame = Scene.Start(lProfile);
        s_LevelCard lBoardCard = Scene.Card(0, 4);
        Vector3 lBoardPosition = lBoardCard.transform.position;

        PlayOntoPile(lGame, lBoardCard);
        Host.Settle();
        Assert.True(Scene.Card(0, 2).isAvaliable(false));

        // The deck's last card opens, leaving the deck empty.
        lGame.sDeck.deckCards.RemoveRange(0, lGame.sDeck.deckCards.Count - 1);
        s_LevelCard lDeckCard = lGame.sDeck.GetLastDeckCard();
        lGame.sUndo.Add(lDeckCard, null, false);
        lDeckCard.OpenFromDeckInstant();
        // The finish button is shown so that the deck card's undo can be seen to hide it.
        lGame.sGui.finishButton.gameObject.SetActive(true);

        // A wild card of the fan played onto the pile.
        s_LevelCard lWild = lGame.sWildCards.GetComponentsInChildren<s_LevelCard>()[0];
        lGame.sUndo.Add(lWild, null, false);
        lGame.sWildCards.RemoveCard(lWild);
        lWild.transform.parent = lGame.sDeck.transform;
        lWild.status = TCardStatus.DeckOpened;
        lGame.sDeck.topCards.Add(lWild);
        lGame.sWildCards.GroupCardsLeft();
        // While the fan packs itself again, the wild card's undo waits and changes nothing.
        lGame.sUndo.Undo();
        Assert.Equal(TCardStatus.DeckOpened, lWild.status);
        Assert.Equal(lGame.sDeck.transform, lWild.transform.parent);
        // The waiting undo spent nothing, so three remain.
        Assert.Equal(3, lGame.undosLeft);
        Host.Settle();
        // Once settled, only 6 is left in the profile.
        Assert.Equal(new[] { 6 }, lProfile.data[0].wildCards);

        // The wild card returns to the fan's second slot and 5 is appended after 6, leaving two
        // undos.
        lGame.sUndo.Undo();
        Host.Settle();
        Assert.Equal(TCardStatus.WildInDeck, lWild.status);
        Assert.Equal(lGame.sWildCards.transform.position + new Vector3(0.47f, -0.02f, -0.01f), lWild.transform.position);
        Assert.Equal(new[] { 6, 5 }, lProfile.data[0].wildCards);
        Assert.Equal(lDeckCard, lGame.sDeck.GetTopCard());
        Assert.Equal("2", lGame.sGui.undoCaption.text);

        // The deck card closes face down at 180 degrees as the deck's only card, and the board
        // card is back on top.
        lGame.sUndo.Undo();
        Host.Settle();
        Assert.Equal(TCardStatus.DeckClosed, lDeckCard.status);
        Assert.Equal(lDeckCard, lGame.sDeck.GetLastDeckCard());
        Assert.Equal(180f, lDeckCard.transform.eulerAngles.y);
        Assert.Equal("1", lGame.sGui.cardsLeftCaption.text);
        Assert.False(lGame.sGui.finishButton.gameObject.activeSelf);
        Assert.Equal(lBoardCard, lGame.sDeck.GetTopCard());

        // The last undo returns the board card to its group and position and blocks card 2 of
        // group 0 again. It also takes back the combo and uses the final undo.
        lGame.sUndo.Undo();
        Host.Settle();
        Assert.Equal(lBoardCard, Scene.Card(0, 4));
        Assert.True(lBoardCard.isAvaliable(false));
        Assert.Equal(lBoardPosition, lBoardCard.transform.position);
        Assert.False(Scene.Card(0, 2).Clickable);
        Assert.Equal(0, lGame.combo);
        Assert.Equal("0", lGame.sGui.comboCaption.text);
        Assert.Equal(0, lGame.undosLeft);
        Assert.Equal("0", lGame.sGui.undoCaption.text);
    }

    [Fact]
    public void UndoOfACardChangerGivesThePileItsOldCardAndRefillsTheBonus()
    {
        s_Game lGame = Scene.Start();
        s_LevelCard lTop = lGame.sDeck.GetTopCard();
        TCardInfo lOld = lTop.cardInfo;
        // With true, the entry keeps the top card's info, so Undo restores number, suit and kind
        // and refills bar 0, which Activate emptied.
        lGame.sUndo.Add(lTop, null, true);
        // The new number and suit always differ from the old ones, so the restore shows.
        lTop.cardInfo.number = lOld.number == 2 ? 3 : 2;
        lTop.cardInfo.suit = (lOld.suit + 1) % 4;
        lTop.cardInfo.kind = TCardKind.Wild;
        lGame.sGui.bonuses[0].Activate();

        lGame.sUndo.Undo();
        Assert.Equal(lOld.number, lTop.cardInfo.number);
        Assert.Equal(lOld.suit, lTop.cardInfo.suit);
        Assert.Equal(TCardKind.Default, lTop.cardInfo.kind);
        Assert.Equal(1f, s_Player.saveData.data[0].bonuses[0]);
        Assert.Equal(1f, lGame.sGui.bonuses[0].progress);
        Assert.Equal(2, lGame.undosLeft);
    }

    [Fact]
    public void UndoWaitsWhileItCannotRunAndKeepsItsEntry()
    {
        s_Game lGame = Scene.Start();
        s_LevelCard lCard = Scene.Card(2, 4);
        PlayOntoPile(lGame, lCard);

        // With no undos left, nothing runs.
        lGame.undosLeft = 0;
        lGame.sUndo.Undo();
        Assert.Equal(lCard, lGame.sDeck.GetTopCard());

        lGame.undosLeft = 3;
        // An animating spider, and then an animating card, each hold the undo back and keep the
        // entry and the count.
        s_Spider lSpider = new GameObject("spider").AddComponent<s_Spider>();
        lSpider.isAnimating = true;
        lGame.sUndo.Undo();
        Assert.Equal(lCard, lGame.sDeck.GetTopCard());
        lSpider.isAnimating = false;

        lCard.isAnimating = true;
        lGame.sUndo.Undo();
        Assert.Equal(lCard, lGame.sDeck.GetTopCard());
        Assert.Equal(3, lGame.undosLeft);

        lCard.isAnimating = false;
        // Once nothing animates, the same entry runs and spends one.
        lGame.sUndo.Undo();
        Host.Settle();
        Assert.Equal(lCard, Scene.Card(2, 4));
        Assert.Equal(2, lGame.undosLeft);
    }
}
