/*
 * Checks the cheat keys in a running level. Start builds level 0 of location 0 with the cheatKeys
 * switch set as asked, and Press sends one key and lets the game settle. With the switch on, each
 * key changes one thing; with it off, s_CheatsInput is disabled and the keys change nothing.
 */
using UnityEngine;
using Xunit;

public class CheatsTests
{
    private static s_Game Start(bool iCheats)
    {
        Scene.Prepare(null);
        // The switch is set after Prepare, because Prepare resets it to false.
        s_Common.cheatKeys = iCheats;
        s_Game lGame = LevelScreen.Build(0, 0);
        Host.Frame();
        Host.Settle();
        return lGame;
    }

    private static void Press(string iKey)
    {
        Host.Frame(iKey);
        Host.Settle();
    }

    [Fact]
    public void CheatKeysChangeTheRunningLevel()
    {
        s_Game lGame = Start(true);
        Press("q");
        // One press of q raises the multiplier from 1 to 1.1, and the caption shows 1.1.
        Assert.Equal(1.1f, lGame.multiplier, 3);
        Assert.Equal("1.1", lGame.sGui.multiplierCaption.text);

        Press("r");
        Assert.True(lGame.sResults.gameObject.activeSelf);
        Assert.Equal(0, lGame.sResults.stars);
        Press("t");
        Assert.Equal(3, lGame.sResults.stars);

        // Nine board cards start closed, and s turns all of them over.
        Assert.Equal(9, s_Level.instance.GetClosedLevelCards(false).Count);
        Press("s");
        Assert.Empty(s_Level.instance.GetClosedLevelCards(false));
        Assert.True(Scene.Card(1, 1).isTurnedOver);

        Press("w");
        Assert.Equal(1, lGame.sWildCards.GetLastIndex());
        Assert.Single(s_Player.saveData.data[0].wildCards);

        // Keys 1 to 4 each fill one bonus bar, both on screen and in the profile.
        for (int i = 0; i < 4; i++)
        {
            Press((i + 1).ToString());
            Assert.Equal(1f, lGame.sGui.bonuses[i].progress);
            Assert.Equal(1f, s_Player.saveData.data[0].bonuses[i]);
        }
        // Key 8 on a full bar 3 empties it and puts the asteroid on the cursor.
        Press("8");
        Assert.Equal(0f, lGame.sGui.bonuses[3].progress);
        Assert.Equal(TPickedObject.Asteroid, s_Cursor.instance.picked);
        // With the asteroid on the cursor, a full bar 3 stays full.
        Press("4");
        Press("8");
        Assert.Equal(1f, lGame.sGui.bonuses[3].progress);
        Assert.Equal(1f, s_Player.saveData.data[0].bonuses[3]);
        // Key 5 empties bar 0 and leaves bar 1 full.
        Press("5");
        Assert.Equal(0f, lGame.sGui.bonuses[0].progress);
        Assert.Equal(1f, lGame.sGui.bonuses[1].progress);
    }

    [Fact]
    public void WithoutTheSettingNoKeyDoesAnything()
    {
        s_Game lGame = Start(false);
        Assert.False(Object.FindObjectOfType<s_CheatsInput>().enabled);
        foreach (string lKey in new[] { "t", "q", "w", "1" })
            Press(lKey);
        Assert.False(lGame.sResults.gameObject.activeSelf);
        Assert.Equal(1f, lGame.multiplier);
        Assert.Equal(0, lGame.sWildCards.GetLastIndex());
        Assert.Equal(0f, lGame.sGui.bonuses[0].progress);
    }
}
