/*
 * Checks the building screen. Each test builds it through Screen with a chosen amount of mana and
 * picks buttons by stage and index. It then drives the screen with direct calls or with Host.Frame
 * mouse positions and clicks, and checks mana, button visuals, previews and stage bookkeeping.
 * Assertions made before Host.Settle see the screen still open and the building unfinished; those
 * made after it see both finished. TheStartBuildsWithTheSavedMana instead runs the whole program
 * through Scene.Run and reads what it prints.
 */
using UnityEngine;
using Xunit;

public class BuildingsTests
{
    /// <summary>
    /// The mana goes into data[1] to match difficulty 1, and data[1] is the slot the tests later
    /// see spent. The single Host.Frame after Build lets the buttons update their state before a
    /// test reads them.
    /// </summary>
    private static s_BuildingScreen Screen(int iMana)
    {
        s_SaveData lProfile = new s_SaveData();
        lProfile.difficulty = 1;
        lProfile.data[1].mana = iMana;
        Scene.Prepare(lProfile);
        s_BuildingScreen lScreen = BuildingScreen.Build();
        Host.Frame();
        return lScreen;
    }

    /// <summary>
    /// Stages and buttons count from 0. The printed start shows the stage-0 buttons costing 5 and
    /// 10 and the first stage-1 button costing 20.
    /// </summary>
    private static s_BuildButton Button(s_BuildingScreen iScreen, int iStage, int iIndex)
    {
        return iScreen.stages[iStage].buttons[iIndex];
    }

    [Fact]
    public void AButtonShowsWhetherTheManaPaysItsPriceAndPreviewsItsBuilding()
    {
        s_BuildingScreen lScreen = Screen(12);
        s_BuildButton lCheap = Button(lScreen, 0, 1);
        s_BuildButton lDear = Button(lScreen, 1, 0);

        // With 12 mana, the stage-0 button priced 10 can be paid, so it is enabled and shows the
        // default colour, the plain mana sprite and the plain icon. The stage-1 button priced 20
        // cannot be paid, so it shows the naPriceColor and the _gs sprite and icon.
        Assert.False(lCheap.Disabled);
        Assert.Equal("x10", lCheap.priceTxt.text);
        Assert.Equal(lScreen.defaultPriceColor, lCheap.priceTxt.color);
        Assert.Equal(lScreen.spriteMana, lCheap.manaSprRend.sprite);
        Assert.True(lCheap.iconObj.activeSelf && !lCheap.iconObj_gs.activeSelf);
        Assert.True(lDear.Disabled);
        Assert.Equal(lScreen.naPriceColor, lDear.priceTxt.color);
        Assert.Equal(lScreen.spriteMana_gs, lDear.manaSprRend.sprite);
        Assert.True(!lDear.iconObj.activeSelf && lDear.iconObj_gs.activeSelf);
        Assert.False(lCheap.buildingTarget.Completed);
        // A click on a disabled button spends nothing and completes nothing.
        Host.Frame(lDear.transform.position, "mouse 0");
        Assert.Equal(12, s_Player.saveData.data[1].mana);
        Assert.False(lDear.completed);

        // With both test switches set, UpdateButton marks the button and its building completed
        // and hides the button, and no mana is paid.
        s_Common.buildingTestCompleted = true;
        lDear.testCompleted = true;
        lDear.UpdateButton();
        Assert.True(lDear.completed && lDear.buildingTarget.Completed);
        Assert.False(lDear.gameObject.activeSelf);

        s_Building lBuilding = lCheap.buildingTarget;
        // The mouse rests on the button for two frames, after which the preview replaces the
        // building and hides the objects in hideObjectsOnPreview. Moving the mouse away to (9, 9)
        // restores them.
        Host.Frame(lCheap.transform.position);
        Host.Frame(lCheap.transform.position);
        Assert.True(lBuilding.previewObj.activeSelf);
        Assert.False(lBuilding.buildingObj.activeSelf);
        Assert.False(lBuilding.hideObjectsOnPreview[0].activeSelf);
        Host.Frame(new Vector3(9f, 9f, 0f));
        Assert.False(lBuilding.previewObj.activeSelf);
        Assert.True(lBuilding.buildingObj.activeSelf && lBuilding.hideObjectsOnPreview[0].activeSelf);
    }

    [Fact]
    public void BuildingSpendsManaClosesTheScreenAndBuildsWithTheStagesCheck()
    {
        s_BuildingScreen lScreen = Screen(20);
        s_BuildButton lFirst = Button(lScreen, 0, 0);
        s_BuildButton lSecond = Button(lScreen, 0, 1);

        // Building the price-5 button leaves 20 - 5 = 15 mana. One button of stage 0 is still
        // unbuilt, so doStageAnimCheck stays false.
        lFirst.Build();
        Assert.Equal(15, s_Player.saveData.data[1].mana);
        Assert.False(lScreen.doStageAnimCheck);
        Assert.False(lFirst.iconObj.activeSelf || lFirst.priceObj.activeSelf);
        // Build adds a disabled copy of the button as the screen's last child, and the copy plays
        // its own Animation. The original hides its icon and price.
        s_BuildButton lCopy = lScreen.transform.GetChild(lScreen.transform.childCount - 1).GetComponent<s_BuildButton>();
        Assert.False(lCopy.enabled);
        Assert.Equal(lCopy.GetComponent<Animation>(), lCopy.animationDuringBuilding);
        Assert.NotNull(lCopy.animationDuringBuilding.lastPlayed);

        // One frame later the build is still running. After Host.Settle the screen is closed, the
        // building is completed, its first child is fully opaque through s_Alpha, and its second
        // child has no s_Alpha.
        Host.Frame();
        Assert.True(lScreen.gameObject.activeSelf);
        Assert.False(lFirst.buildingTarget.Completed);
        Host.Settle();
        Assert.False(lScreen.gameObject.activeSelf);
        Assert.True(lFirst.buildingTarget.Completed);
        GameObject lWalls = lFirst.buildingTarget.buildingObj.transform.GetChild(0).gameObject;
        Assert.True(lWalls.activeSelf);
        Assert.Equal(1f, lWalls.GetComponent<s_Alpha>().Alpha);
        Assert.Null(lFirst.buildingTarget.buildingObj.transform.GetChild(1).GetComponent<s_Alpha>());

        // The screen is reopened because the first build closed it.
        lScreen.gameObject.SetActive(true);
        lSecond.Build();
        Assert.Equal(5, s_Player.saveData.data[1].mana);
        // The second build leaves 15 - 10 = 5. With both stage-0 buttons built, the flag turns
        // true and stage 0 becomes the last completed stage.
        Assert.True(lScreen.doStageAnimCheck);
        Assert.Equal(0, lScreen.GetLastCompletedStage());
    }

    [Fact]
    public void AClickBuildsTheButtonUnderTheMouseAndTheBuildingShowsOnceBuilt()
    {
        s_BuildingScreen lScreen = Screen(12);
        s_BuildButton lButton = Button(lScreen, 0, 0);
        Host.Frame(lButton.transform.position);
        // Hovering for a frame and then clicking away at (9, 9) spends nothing.
        Host.Frame(new Vector3(9f, 9f, 0f), "mouse 0");
        Assert.Equal(12, s_Player.saveData.data[1].mana);

        // Moved onto and clicked in one frame; the mouse stays there while the screen closes.
        Host.Frame(lButton.transform.position, "mouse 0");
        // Price 5 is taken: 12 - 5 = 7.
        Assert.Equal(7, s_Player.saveData.data[1].mana);
        // Once settled, the screen is closed and the building shows itself rather than its
        // preview.
        Host.Settle();
        Assert.False(lScreen.gameObject.activeSelf);
        Assert.False(lButton.buildingTarget.previewObj.activeSelf);
        Assert.True(lButton.buildingTarget.buildingObj.activeSelf);
    }

    [Fact]
    public void TheStartBuildsWithTheSavedMana()
    {
        // With no profile saved, the start prints mana 0 first.
        Assert.StartsWith("mana: 0\n", Scene.Run(null, "", "--buildings"));
        s_SaveData lProfile = new s_SaveData();
        lProfile.data[0].mana = 12;
        // Slot 0 holds 12 mana. The typed line clicks at (0, 0), where button_0_1 priced 10 lies,
        // so mana drops to 2, that button and its building report built, and the screen closes.
        string lPrinted = Scene.Run(lProfile, "mouse 0 0 click\n", "--buildings");

        Assert.StartsWith("mana: 12\nbutton_0_0 at (-3.00, 0.00): x5, enabled; building_0_0: not built\n", lPrinted);
        Assert.Contains("button_1_0 at (-3.00, 2.00): x20, disabled; building_1_0: not built\nscreen: open\n> mouse 0 0 click\nmana: 2\n", lPrinted);
        Assert.EndsWith("button_0_1 at (0.00, 0.00): x10, built; building_0_1: built\nbutton_1_0 at (-3.00, 2.00): x20, disabled; building_1_0: not built\nscreen: closed\n", lPrinted);
    }

    [Fact]
    public void AStageSkipsAKilledButton()
    {
        s_BuildingScreen lScreen = Screen(12);
        s_BuildGroup lStage = lScreen.stages[0];
        // Stage 0 costs 5 and 10, so the lowest price is 5, and the first button still to build
        // has index 0.
        Assert.Equal(5, lStage.GetLowestBuildingPrice());
        Assert.Equal(0, lStage.GetActualIndex());

        ParticleSystem lFx = lStage.buttons[0].GetComponentsInChildren<ParticleSystem>()[0];
        lStage.buttons[0].StopAllFxs();
        Assert.False(lFx.isPlaying);
        // After Kill the slot compares equal to null through Unity's destroyed-object equality.
        // The stage then skips it, so the lowest price becomes 10 and the index becomes 1.
        lStage.buttons[0].Kill();
        Assert.True(lStage.buttons[0] == null);
        Assert.Equal(10, lStage.GetLowestBuildingPrice());
        Assert.Equal(1, lStage.GetActualIndex());
        Assert.False(lStage.IsCompleted());

        // With every button killed or completed, the lowest price falls back to 99999, the index
        // runs past the end to 2, and the stage counts as completed.
        lStage.buttons[1].completed = true;
        Assert.Equal(99999, lStage.GetLowestBuildingPrice());
        Assert.Equal(2, lStage.GetActualIndex());
        Assert.True(lStage.IsCompleted());
        Assert.Equal(0, lScreen.GetLastCompletedStage());
    }
}
