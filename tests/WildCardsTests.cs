/*
 * Checks the fan of wild cards in s_WildCards. Cards saved in profile slot 0 are laid into slots
 * at fixed offsets and angles. New cards fly in and take their slot even past the seventh. Adding,
 * removing and regrouping keep the profile list in the fan's order.
 */
using UnityEngine;
using Xunit;

public class WildCardsTests
{
    [Fact]
    public void WildCardsTakeTheirSlotsAndGoOnPastTheSeventh()
    {
        s_SaveData lProfile = new s_SaveData();
        lProfile.data[0].wildCards.AddRange(new[] { 4, 9, 11 });
        s_Game lGame = Scene.Start(lProfile);
        s_WildCards lFan = lGame.sWildCards;
        s_LevelCard[] lCards = lFan.GetComponentsInChildren<s_LevelCard>();
        Assert.Equal(3, lCards.Length);
        // The third card sits at (0.64, -0.06, -0.02), tilted 10 degrees. With three cards,
        // GetLastPosition and GetLastRotation give (0.8, -0.15, -0.03) and 0 degrees.
        Assert.Equal(new Vector3(0.64f, -0.06f, -0.02f), lCards[2].transform.localPosition);
        Assert.Equal(new Vector3(0f, 0f, 10f), lCards[2].transform.eulerAngles);
        Assert.Equal(TCardStatus.WildInDeck, lCards[2].status);
        Assert.Equal(11, lCards[2].cardInfo.number);

        Assert.Equal(lFan.transform.position + new Vector3(0.8f, -0.15f, -0.03f), lFan.GetLastPosition());
        Assert.Equal(new Vector3(0f, 0f, 0f), lFan.GetLastRotation());

        // Created with index 8, the card starts near (0.29, -0.01, 0) with isWildAnimationNow set.
        // It settles at (1.41, -0.86, -0.08), tilted -50 degrees.
        lFan.CreateCard(new TCardInfo(0, 5, TCardKind.Wild, false, 0, 0, 0, new TArmor(), false, false, 0), 8);
        s_LevelCard lNew = lFan.GetComponentsInChildren<s_LevelCard>()[3];
        Assert.True(lFan.isWildAnimationNow);
        Assert.True((lNew.transform.localPosition - new Vector3(0.29f, -0.01f, 0f)).magnitude < 0.2f);
        Host.Settle();
        Assert.False(lFan.isWildAnimationNow);
        Assert.Equal(new Vector3(1.41f, -0.86f, -0.08f), lNew.transform.localPosition);
        Assert.Equal(new Vector3(0f, 0f, -50f), lNew.transform.eulerAngles);
    }

    [Fact]
    public void AddingAndRemovingKeepTheProfileInStep()
    {
        s_SaveData lProfile = new s_SaveData();
        lProfile.data[0].wildCards.AddRange(new[] { 4, 9, 11 });
        s_Game lGame = Scene.Start(lProfile);
        s_WildCards lFan = lGame.sWildCards;

        // CreateWildCards(2) adds two cards to both the fan and the profile, so both reach 5.
        lGame.CreateWildCards(2);
        Host.Settle();
        Assert.Equal(5, lFan.GetLastIndex());
        Assert.Equal(5, lProfile.data[0].wildCards.Count);

        s_LevelCard[] lCards = lFan.GetComponentsInChildren<s_LevelCard>();
        Assert.Equal(lProfile.data[0].wildCards[4], lCards[4].cardInfo.number);
        // RemoveCard drops 9 from the profile at once and keeps the rest in fan order.
        lFan.RemoveCard(lCards[1]);
        lCards[1].transform.parent = null;
        Assert.Equal(new[] { 4, 11, lCards[3].cardInfo.number, lCards[4].cardInfo.number }, lProfile.data[0].wildCards);

        // GroupCardsLeft closes the gap: the old third card moves to (0.47, -0.02, -0.01), and the
        // last card untilts and takes wildIndex 3.
        lFan.GroupCardsLeft();
        Host.Settle();
        Assert.Equal(new Vector3(0.47f, -0.02f, -0.01f), lCards[2].transform.localPosition);
        Assert.Equal(new Vector3(0f, 0f, 0f), lCards[4].transform.eulerAngles);
        Assert.Equal(3, lCards[4].wildIndex);

        lProfile.data[0].wildCards.Clear();
        // SaveWildCardsToData rebuilds the cleared list from the fan, and AddToDeck appends the
        // returned 9 at the end.
        lFan.SaveWildCardsToData();
        Assert.Equal(new[] { 4, 11, lCards[3].cardInfo.number, lCards[4].cardInfo.number }, lProfile.data[0].wildCards);
        lFan.AddToDeck(lCards[1]);
        Assert.Equal(9, lProfile.data[0].wildCards[4]);
        Assert.Equal(5, lFan.GetLastIndex());
    }
}
