/*
 * Checks s_Cursor on a started level. Picking a card hides it and shows a matching carried object,
 * releasing the object spends the item, and UnPick either returns the cards or forgets them. The
 * tests also cover the torch-and-fire combination and its undo, the cursor light's box and
 * flicker, and how an unlock animation removes a lock and advances the tutorial. Some tests change
 * a card's kind first to get the item they need.
 */
using UnityEngine;
using Xunit;

public class CursorTests
{
    [Fact]
    public void PickingAnItemCarriesItAndReleasingSpendsIt()
    {
        Scene.Start();
        s_Cursor lCursor = s_Cursor.instance;
        // Card 3 of group 0 is the key that level 0 loads.
        s_LevelCard lKey = Scene.Card(0, 3);

        lCursor.Pick(lKey);
        Assert.Equal(TPickedObject.Key, lCursor.picked);
        Assert.False(lKey.gameObject.activeSelf);
        Assert.True(lCursor.pickedKeyTr.gameObject.activeSelf);
        Assert.Equal(lKey.iconRend.transform.position, lCursor.pickedKeyTr.position);
        Assert.True(s_Audio.instance.sfx.sfx_card_pickKey.isPlaying);
        Assert.False(lCursor.cursorObj.activeSelf);

        // Time is zeroed so the assertion can see that releasing the key adds exactly one
        // s_Const.moveTime.
        s_Player.time = 0f;
        lCursor.ReleasePickedKey();
        Assert.Equal(s_Const.moveTime, s_Player.time);
        Assert.Null(lCursor.savedCard);
        // The key is used up on the open pile as DeckOpened, and card 0 of group 0, which carried
        // one lock, becomes clickable.
        Assert.Equal(TCardStatus.DeckOpened, lKey.status);
        Assert.True(Scene.Card(0, 0).Clickable);

        s_LevelCard lScythe = Scene.Card(2, 4);
        // Changing the kind makes the cursor carry a scythe. Releasing it destroys the card,
        // leaving 15 - 2 = 13 board cards, counting the key already used.
        lScythe.cardInfo.kind = TCardKind.Scythe;
        lCursor.UnPick(false);
        lCursor.Pick(lScythe);
        Assert.Equal(TPickedObject.Scythe, lCursor.picked);
        lCursor.ReleasePickedScythe();
        Assert.True(lScythe == null);
        Assert.Equal(13, s_Level.instance.GetLevelCardsLeft());
    }

    [Fact]
    public void TorchAndFireMakeABurningTorchThatOneUndoTakesBack()
    {
        s_Game lGame = Scene.Start();
        s_Cursor lCursor = s_Cursor.instance;
        Light lLight = s_CursorLight.instance.GetComponent<Light>();
        s_LevelCard lTorch = Scene.Card(1, 3);
        s_LevelCard lFire = Scene.Card(1, 4);

        // Torch then fire combine into a burning torch, and the torch is kept as
        // savedCard_additional.
        lCursor.Pick(lTorch);
        lCursor.Pick(lFire);
        Assert.Equal(TPickedObject.BurningTorch, lCursor.picked);
        Assert.True(lCursor.pickedBurningTorch.gameObject.activeSelf);
        Assert.False(lCursor.pickedTorchTr.gameObject.activeSelf);
        // A burning torch takes no second torch.
        s_LevelCard lSecondTorch = Scene.Card(2, 4);
        lSecondTorch.cardInfo.kind = TCardKind.Torch;
        lCursor.Pick(lSecondTorch);
        Assert.True(lSecondTorch.gameObject.activeSelf);
        Assert.Equal(lTorch, lCursor.savedCard_additional);
        // For ten frames the light flickers between 2.5 and 2.84.
        for (int i = 0; i < 10; i++)
        {
            Host.Frame();
            Assert.InRange(lLight.intensity, 2.5f, 2.84f);
        }

        // Releasing resets the intensity to 1 and uses up both cards, and one Undo brings both
        // back opened.
        lCursor.ReleaseBurningTorch();
        Assert.Equal(1f, lLight.intensity);
        Assert.False(lTorch.gameObject.activeSelf);
        Assert.False(lFire.gameObject.activeSelf);

        lGame.sUndo.Undo();
        Assert.True(lTorch.gameObject.activeSelf && lFire.gameObject.activeSelf);
        Assert.Equal(TCardStatus.Opened, lTorch.status);
        Assert.Equal(TCardStatus.Opened, lFire.status);
    }

    [Fact]
    public void UnPickPutsTheCardsBackOrForgetsThem()
    {
        s_Game lGame = Scene.Start();
        s_Cursor lCursor = s_Cursor.instance;
        s_LevelCard lTorch = Scene.Card(1, 3);
        s_LevelCard lFire = Scene.Card(1, 4);

        lCursor.Pick(lFire);
        lCursor.Pick(lTorch);
        // UnPick(true) returns both cards to the board, available again, and shows the normal
        // cursor.
        lCursor.UnPick(true);
        Assert.Equal(TPickedObject.None, lCursor.picked);
        Assert.True(lTorch.gameObject.activeSelf && lFire.gameObject.activeSelf);
        Assert.True(lTorch.isAvaliable(false));
        Assert.False(lCursor.pickedBurningTorch.gameObject.activeSelf);
        Assert.True(lCursor.cursorObj.activeSelf);

        lCursor.Pick(lTorch);
        // UnPick(false) forgets the picked card, so it stays hidden.
        lCursor.UnPick(false);
        Assert.Null(lCursor.savedCard);
        Assert.False(lTorch.gameObject.activeSelf);

        // A full bonus bar 3 carries the asteroid.
        lGame.ProgressSuit(3);
        // ProgressSuit(3) filled the bar, so Activate puts the asteroid on the cursor and empties
        // the saved progress to 0.
        lGame.sGui.bonuses[3].Activate();
        Assert.Equal(TPickedObject.Asteroid, lCursor.picked);
        Assert.True(lCursor.pickedAsteroid.gameObject.activeSelf);
        Assert.Equal(0f, s_Player.saveData.data[0].bonuses[3]);
    }

    [Fact]
    public void TheLightStaysInItsBoxAndAnUnlockTakesOneLock()
    {
        Scene.Start();
        Transform lLight = s_CursorLight.instance.tr;
        // The light follows the cursor only inside a box: (10, -10) is clamped to (5, -4), while
        // (1, 2) lies inside and is kept.
        Host.Frame(new Vector3(10f, -10f, 0f));
        Assert.Equal(new Vector3(5f, -4f, 0f), lLight.position);
        Assert.Equal(new Vector3(10f, -10f, 0f), s_Cursor.instance.tr.position);
        Host.Frame(new Vector3(1f, 2f, 0f));
        Assert.Equal(new Vector3(1f, 2f, 0f), lLight.position);

        s_Tutorial lTutorial = new GameObject("tutorial").AddComponent<s_Tutorial>();
        // The tutorial waits for an unlock. Each FinishAnim removes one lock and clears
        // isAnimating, and the first unlock moves the tutorial to step 1.
        lTutorial.steps = new[] { TTutorialAction.WaitForCardUnlock, TTutorialAction.Click };
        s_LevelCard lLocked = Scene.Card(0, 0);
        lLocked.cardInfo.locked = 2;
        lLocked.isAnimating = true;
        lLocked.lockedObj.GetComponent<s_UnlockCardAnim>().FinishAnim();
        Assert.Equal(1, lLocked.cardInfo.locked);
        Assert.False(lLocked.isAnimating);
        Assert.Equal(1, lTutorial.step);
        // The second FinishAnim removes the last lock and hides lockedObj. The tutorial stays at
        // step 1, whose action is Click.
        lLocked.lockedObj.GetComponent<s_UnlockCardAnim>().FinishAnim();
        Assert.False(lLocked.lockedObj.activeSelf);
        Assert.Equal(1, lTutorial.step);
    }
}
