/*
 * Checks how a level starts: loading the level file into groups, cards and links, and dealing the
 * board, deck and wild cards with a staggered animation. It also checks deck changes for
 * difficulty, upgrades and the tutorial, the spider and roots named in the data, and dealing when
 * the data fixes cards on the board. Scene.Prepare seeds Random with 7, so the deck size and top
 * card come out the same on every run. Tests that need other data edit the copy from Scene.Level
 * and start it as location 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelStartTests
{
    [Fact]
    public void LoadingALevelFileBuildsItsGroupsCardsAndLinks()
    {
        Scene.Prepare(null);
        LevelScreen.Build(0, 0);
        s_Level lLevel = Object.FindObjectOfType<s_Level>();

        // Level 0 has 3 groups of 5 cards. In group 0, card 1 links cards 3 and 4 in blockLinks,
        // card 0 carries one lock, and card 2 is frozen with its frost shown.
        s_Group[] lGroups = lLevel.tr.GetComponentsInChildren<s_Group>();
        Assert.Equal(3, lGroups.Length);
        s_LevelCard[] lCards = lGroups[0].GetComponentsInChildren<s_LevelCard>();
        Assert.Equal(5, lCards.Length);
        Assert.Equal(new[] { lCards[3], lCards[4] }, lCards[1].blockLinks);
        Assert.Equal(TCardKind.Key, lCards[3].cardInfo.kind);
        Assert.Equal(1, lCards[0].cardInfo.locked);
        Assert.True(lCards[2].cardInfo.freezed);
        Assert.True(lCards[2].freezedRend_front.gameObject.activeSelf);
        Assert.Equal(TCardStatus.Opened, lCards[4].status);
        // The level asks for 30 numbered cards, plays music 0, 0, 1, and fixes 7 and 8 for the
        // deck.
        Assert.Equal(30, lLevel.cardsCount);
        Assert.Equal(new[] { 0, 0, 1 }, lLevel.music);
        Assert.Equal(new[] { 7, 8 }, System.Array.ConvertAll(lLevel.deckFixedCards, c => c.number));
        Assert.Equal("0", lLevel.fileName);
    }

    [Fact]
    public void StartingALevelDealsTheBoardTheDeckAndTheWildCards()
    {
        s_SaveData lProfile = new s_SaveData();
        // Nine wild cards are saved in slot 0.
        lProfile.data[0].wildCards.AddRange(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10 });
        Scene.Prepare(lProfile);
        s_Game lGame = LevelScreen.Build(0, 0);
        Host.Frame();

        // The deal is staggered: the first card is on its way while the last still waits.
        Assert.True(s_Common.inputIsBlocked);
        Assert.NotEqual(s_Const.startAnimStartPosForLevelCards, Scene.Card(0, 0).transform.position);
        Assert.Equal(s_Const.startAnimStartPosForLevelCards, Scene.Card(2, 4).transform.position);
        Host.Settle();
        Assert.False(s_Common.inputIsBlocked);
        Assert.Equal(new Vector3(-4f, 0f, 0f), Scene.Card(0, 0).transform.position);

        // 11 numbered board cards and 19 deck cards, all different on the pool's first pass.
        HashSet<int> lDealt = new HashSet<int>();
        List<s_LevelCard> lAll = new List<s_LevelCard>(lGame.sDeck.GetDeckCards());
        lAll.Add(lGame.sDeck.GetTopCard());
        // Only board cards whose ForNumberGeneration is true take dealt numbers. Together with the
        // deck cards and the top card they make 30, matching cardsCount.
        for (int g = 0; g < 3; g++)
            for (int i = 0; i < 5; i++)
                if (Scene.Card(g, i).ForNumberGeneration())
                    lAll.Add(Scene.Card(g, i));
        foreach (s_LevelCard lCard in lAll)
        {
            Assert.InRange(lCard.cardInfo.number, 2, 14);
            // number * 4 + suit is unique for suits 0 to 3, so 30 distinct keys mean no card was
            // dealt twice.
            lDealt.Add(lCard.cardInfo.number * 4 + lCard.cardInfo.suit);
        }
        Assert.Equal(30, lDealt.Count);

        // Of the 19 deck cards, one is open on the pile, leaving 18, which the caption shows.
        Assert.Equal(18, lGame.sDeck.GetCardsLeft());
        Assert.Equal(TCardStatus.DeckOpened, lGame.sDeck.GetTopCard().status);
        Assert.True(Scene.Card(1, 3).Clickable);
        Assert.False(Scene.Card(1, 1).Clickable);
        Assert.Equal(TCardStatus.Closed, Scene.Card(1, 1).status);
        Assert.Equal(7, lGame.sWildCards.GetLastIndex());
        Assert.True(s_MusicAndAmbience.instance.tracks[0].isPlaying);
        Assert.Equal("18", lGame.sGui.cardsLeftCaption.text);
    }

    [Fact]
    public void HardLevelsUpgradesAndTheTutorialChangeTheDeck()
    {
        s_SaveData lProfile = new s_SaveData();
        // Difficulty 2 reads slot 2, where the upgrade 2.9 is saved.
        lProfile.difficulty = 2;
        lProfile.tutorial = true;
        lProfile.data[2].upgrades.Add(2.9f);
        s_Game lGame = Scene.Start(lProfile);

        // 30 cards, 15 more for the gap to the board, 2 for the upgrade: 36 in the deck, one open.
        Assert.Equal(35, lGame.sDeck.GetCardsLeft());
        // The seeded deal opens a 7 of suit 2 on top and ends the deck with the fixed 8.
        // Difficulty 2 plays track 1 instead of track 0.
        Assert.Equal(7, lGame.sDeck.GetTopCard().cardInfo.number);
        Assert.Equal(2, lGame.sDeck.GetTopCard().cardInfo.suit);
        Assert.Equal(8, lGame.sDeck.GetLastDeckCard().cardInfo.number);
        Assert.True(s_MusicAndAmbience.instance.tracks[1].isPlaying);
        Assert.False(s_MusicAndAmbience.instance.tracks[0].isPlaying);
    }

    [Fact]
    public void TheLevelShowsTheSpiderAndTheRootsThatItsDataNames()
    {
        Scene.Start();
        // Level 0's data names neither spider nor roots.
        Assert.DoesNotContain("spider", LevelScreen.Describe());
        Assert.DoesNotContain("roots", LevelScreen.Describe());

        s_levelData lData = Scene.Level();
        // With both flags set, both objects are active, and Describe lists spider before roots.
        lData.spider = true;
        lData.roots = true;
        Scene.Start(lData);
        Assert.True(s_Spider.instance.gameObject.activeInHierarchy);
        Assert.True(s_Roots.instance.gameObject.activeInHierarchy);
        Assert.Contains("spider\nroots\n", LevelScreen.Describe());
    }

    [Fact]
    public void TheDeckDealsPlainCardsAndNoCardTwiceWhenFixedCardsAreSkipped()
    {
        // The last board card is a key; QS and AD lie fixed on the board and 7 and 8 end the
        // deck; the other 48 cards fill cardsCount on the pool's first pass.
        s_levelData lData = Scene.Level();
        lData.cards[2][4].kind = TCardKind.Key;
        lData.cards[0][1].fixedCard = true;
        lData.cards[0][1].number = 12;
        lData.cards[0][1].suit = 3;
        lData.cards[1][0].fixedCard = true;
        lData.cards[1][0].number = 14;
        lData.cards[1][0].suit = 1;
        lData.cardsCount = 48;
        s_SaveData lProfile = new s_SaveData();
        lProfile.tutorial = true;
        s_Game lGame = Scene.Start(lData, lProfile);

        // The fixed card keeps the number from the data.
        Assert.Equal(12, Scene.Card(0, 1).cardInfo.number);
        List<s_LevelCard> lDealt = new List<s_LevelCard>(lGame.sDeck.GetDeckCards());
        lDealt.Add(lGame.sDeck.GetTopCard());
        // Only Default cards reach the deck, though the board's last card is a key.
        foreach (s_LevelCard lCard in lDealt)
            Assert.Equal(TCardKind.Default, lCard.cardInfo.kind);
        for (int g = 0; g < 3; g++)
            for (int i = 0; i < 5; i++)
                if (Scene.Card(g, i).ForNumberGeneration())
                    lDealt.Add(Scene.Card(g, i));
        // The set starts with the two fixed board cards, so Add fails for any dealt card that
        // repeats them or repeats another dealt card. In all, 48 are dealt.
        HashSet<int> lCards = new HashSet<int> { 12 * 4 + 3, 14 * 4 + 1 };
        foreach (s_LevelCard lCard in lDealt)
            Assert.True(lCards.Add(lCard.cardInfo.number * 4 + lCard.cardInfo.suit));
        Assert.Equal(48, lDealt.Count);
    }
}
