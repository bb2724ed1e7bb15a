/*
 * Checks the awards: medals earned from a profile's records, the popup that announces them one at
 * a time, the awards panel over the main menu, and each slot's progress. Each test builds a fresh
 * scene and drives it with Host.Frame or Host.Settle. The popup is looked up anew each time, so
 * once it is destroyed the lookup gives null. A medal is kept in the profile's awards array as a
 * level counting up from 0.
 */
using UnityEngine;
using Xunit;

public class AwardsTests
{
    /// <summary>
    /// One frame after the build lets the menu's first frame run, which is when a medal already
    /// earned shows its popup.
    /// </summary>
    private static s_Awards Menu(s_SaveData iProfile)
    {
        Scene.Prepare(iProfile);
        s_Awards lAwards = MenuScreen.Build();
        Host.Frame();
        return lAwards;
    }

    private static s_awardNew Popup()
    {
        return Object.FindObjectOfType<s_awardNew>();
    }

    // The frames that the popup's clip plays for.
    private static void PlayClip()
    {
        // Runs 0 to 60 inclusive, so 61 frames.
        for (int i = 0; i <= 60; i++)
            Host.Frame();
    }

    [Fact]
    public void MedalsComeOneACheckAndTheSmallestDeckCountsDownwards()
    {
        s_SaveData lProfile = new s_SaveData();
        Menu(lProfile);
        lProfile.minDeckUsing = 5;
        // A deck of 5 is worth all three levels, yet each check adds only one, and the popup has
        // to finish before the next check can show the next level.
        for (int lMedal = 1; lMedal <= 3; lMedal++)
        {
            s_Awards.CheckForNewAwards(null);
            Assert.Equal(lMedal, lProfile.awards[9]);
            Popup().FinishEvent();
            Host.Frame();
        }
        Assert.Null(Popup());

        // Set to 15, the smallest deck earns only level 1, where 5 earned three: a smaller deck is
        // worth more.
        lProfile.minDeckUsing = 15;
        lProfile.awards[9] = 0;
        lProfile.maxCombo = 18;
        // One check queues every medal that is due: combo levels 1 and 2 for a combo of 18, then
        // deck level 1, each shown when the popup before it finishes.
        s_Awards.CheckForNewAwards(null);
        Assert.Equal(1, lProfile.awards[0]);
        Popup().FinishEvent();
        Assert.Equal(2, lProfile.awards[0]);
        Popup().FinishEvent();
        Assert.Equal(1, lProfile.awards[9]);
        Popup().FinishEvent();
        Assert.Null(Popup());
        Assert.Equal(0, lProfile.awards[1]);
    }

    [Fact]
    public void ANewMedalShowsItsPopupWhenTheMenuStartsAndSavesTheProfile()
    {
        s_SaveData lProfile = new s_SaveData();
        lProfile.maxCombo = 18;
        lProfile.data[1].stars.AddRange(new[] { 100, 60 });
        Menu(lProfile);

        s_awardNew lPopup = Popup();
        Assert.Equal("NewAward", lPopup.name);
        Assert.Equal(s_Const.newAwardPosition, lPopup.transform.position);
        Assert.True(lPopup.iconsObjs[0].activeSelf);
        Assert.False(lPopup.iconsObjs[1].activeSelf);
        Assert.Equal("Mana combo", lPopup.nameText.text);
        Assert.Equal("10", lPopup.valueText.text);
        Assert.Equal(lPopup.titleColors[1], lPopup.nameText.color);
        Assert.Equal(lPopup.pPanelSprites[1], lPopup.panelRend.sprite);
        Assert.Equal(150, lPopup.fxs[0].emitted);
        Assert.Equal(1, lProfile.awards[0]);

        // Nothing more shows while the popup is up; the end of its clip lets the next one show.
        s_Awards.CheckForNewAwards(null);
        Assert.Same(lPopup, Popup());
        PlayClip();
        // A destroyed object still exists as a C# reference, so only Object's overloaded == sees
        // it as null; Assert.Null would not.
        Assert.True(lPopup == null);
        Assert.Equal(2, lProfile.awards[0]);
        PlayClip();
        Assert.Equal(1, lProfile.awards[1]);
        // The star medal comes after the two combo levels; its popup shows 150 for the 100 + 60 =
        // 160 stars of data[1].
        Assert.Equal("150", Popup().valueText.text);
        PlayClip();
        Assert.Null(Popup());
        Assert.False(s_Common.isNewAwardNow);

        // Dropping the loaded profile and loading it again proves the levels were saved, not just
        // set in memory.
        s_Player.saveData = null;
        s_SaveData.LoadCurrentProfile();
        Assert.Equal(new[] { 2, 1 }, s_Player.saveData.awards[0..2]);
    }

    [Fact]
    public void ThePanelOpensOverTheMenuAndClosesWithEscOrAClickBesideItsButtons()
    {
        s_Awards lAwards = Menu(null);
        lAwards.Open();
        Assert.Equal("Awards", lAwards.titleCaption.text);
        Assert.Equal("Back", lAwards.backButton.caption.text);
        Assert.Equal("Smallest deck", lAwards.awardsNames[9].text);
        Assert.False(s_MainMenu.instance.updateInput);
        Assert.False(s_Map.instance.updateInput);
        Host.Settle();
        Assert.Equal(1f, lAwards.sAlpha.Alpha);
        Assert.False(s_MainMenu.instance.gameObject.activeSelf);
        Assert.False(s_Map.instance.gameObject.activeSelf);

        // The map shows again within the escape frame itself, while the panel goes inactive and
        // input returns only after settling.
        Host.Frame("escape");
        Assert.True(s_Map.instance.gameObject.activeSelf);
        Host.Settle();
        Assert.False(lAwards.gameObject.activeSelf);
        Assert.True(s_MainMenu.instance.updateInput);
        Assert.True(s_Map.instance.updateInput);

        // Opened again, the panel shows at its full alpha; its Back button closes it.
        lAwards.Open();
        Host.Settle();
        Assert.Equal(1f, lAwards.titleCaption.color.a);
        Assert.Equal(1f, lAwards.backButton.caption.color.a);
        Assert.Equal(1f, lAwards.GetComponentsInChildren<s_awardSlot>()[0].panelSprRend.color.a);
        Host.Frame(new Vector3(0f, -4f, 0f), "mouse 0");
        Host.Settle();
        Assert.False(lAwards.gameObject.activeSelf);

        lAwards.Open();
        Host.Settle();
        Host.Frame(new Vector3(3f, 3f, 0f), "mouse 0");
        Host.Settle();
        Assert.False(lAwards.gameObject.activeSelf);
    }

    [Fact]
    public void TheStartOpensTheAwardsFromTheSavedProfile()
    {
        s_SaveData lProfile = new s_SaveData();
        lProfile.minDeckUsing = 5;
        string lPrinted = Scene.Run(lProfile, "awards\nmouse 0 -4 click\n", "--awards");

        Assert.StartsWith("new award: Smallest deck - ", lPrinted);
        Assert.Contains(", 20, bronze\nawards panel: closed\nmedals: Smallest deck bronze\n> awards\n", lPrinted);
        Assert.Contains("awards panel: open\n  Mana combo: 0/10, none\n", lPrinted);
        // The slot reads gold for a deck of 5 while the saved medals still list bronze: the start
        // gave one level, and opening the panel gave none.
        Assert.Contains("  Smallest deck: 5, gold\nmedals: Smallest deck bronze\n> mouse 0 -4 click\n", lPrinted);
        Assert.EndsWith("awards panel: closed\nmedals: Smallest deck bronze\n", lPrinted);
    }

    [Fact]
    public void ASlotShowsItsProgressMedalsAndValue()
    {
        s_SaveData lProfile = new s_SaveData();
        lProfile.data[2].stars.Add(160);
        s_Awards lAwards = Menu(lProfile);
        lAwards.Open();
        s_awardSlot[] lSlots = lAwards.GetComponentsInChildren<s_awardSlot>();

        Assert.Equal("160/300", lSlots[1].valueText.text);
        Assert.Equal(0.32f, lSlots[1].Progress, 3);
        Assert.Equal(lSlots[1].pPanelSprites[1], lSlots[1].panelSprRend.sprite);
        Assert.Equal(lSlots[1].pIconOpened, lSlots[1].iconSprRend.sprite);
        Assert.False(lSlots[1].medalsTr[0].gameObject.activeSelf);
        Assert.True(lSlots[1].medalsTr[1].gameObject.activeSelf);
        // -1.085 + 0.6 * 2.17 = 0.217, so the marker sits 0.6 of the way across a span 2.17 wide
        // that starts at -1.085.
        Assert.Equal(-1.085f + 0.6f * 2.17f, lSlots[1].medalsTr[1].localPosition.x, 3);
        Assert.Equal(lSlots[1].titleColors[1].b, lSlots[1].nameText.color.b);

        // With no smallest deck recorded, the value shows ? against 20 and the icon is grayscale.
        Assert.Equal("?/20", lSlots[9].valueText.text);
        Assert.Equal(lSlots[9].pIconGrayscale, lSlots[9].iconSprRend.sprite);
        Assert.Equal("0/10", lSlots[0].valueText.text);
    }
}
