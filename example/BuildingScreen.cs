/*
 * Builds the building screen's objects in code and reports its state as text. Build starts from
 * LevelScreen.Common and fills the screen object while it is inactive, then switches it on, so its
 * components wake with their fields already set. Stage makes one button per price and, through
 * Building, one building for each button under the shared Town object. Describe reads the screen
 * through s_BuildingScreen.instance and the mana from the profile's current difficulty.
 */
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// The host's part for the building screen: a town of buildings and the screen over it with two
/// stages of build buttons, priced 5 and 10, then 20.
/// </summary>
public static class BuildingScreen
{
    public static s_BuildingScreen Build()
    {
        // The prefab holder that Common returns goes unused here; only the shared objects it
        // creates are needed.
        LevelScreen.Common();
        GameObject lTown = new GameObject("Town");
        GameObject lScene = new GameObject("BuildingScreen");
        // While the object is inactive, Unity defers Awake on the components added below until the
        // scene is switched on at the end, after every field is set.
        lScene.SetActive(false);
        s_BuildingScreen lScreen = lScene.AddComponent<s_BuildingScreen>();
        lScreen.sAlpha = lScene.AddComponent<s_Alpha>();
        lScreen.spriteMana = new Sprite();
        lScreen.spriteMana_gs = new Sprite();
        // Stage 0 gets buttons priced 5 and 10, and stage 1 gets one button priced 20; each call
        // also builds those buttons' buildings under Town.
        lScreen.stages = new s_BuildGroup[] { Stage(lScreen, lTown.transform, 0, 5, 10), Stage(lScreen, lTown.transform, 1, 20) };
        lScene.SetActive(true);
        return lScreen;
    }

    /// <summary>
    /// What the building screen shows now: the mana, each button and its building, and whether
    /// the screen is open.
    /// </summary>
    public static string Describe()
    {
        s_BuildingScreen lScreen = s_BuildingScreen.instance;
        StringBuilder lResult = new StringBuilder();
        lResult.AppendLine("mana: " + s_Player.saveData.data[s_Player.saveData.difficulty].mana);
        foreach (s_BuildGroup lStage in lScreen.stages)
        {
            foreach (s_BuildButton lButton in lStage.buttons)
            {
                // Empty slots in a stage's buttons array are skipped.
                if (lButton == null)
                    continue;
                s_Building lBuilding = lButton.buildingTarget;
                // The order of checks decides which state wins: a completed button reads built
                // even if Disabled is also true.
                string lState = lButton.completed ? "built" : (lButton.Disabled ? "disabled" : "enabled");
                // An active preview is reported first, so a building whose preview is active reads
                // previewed whatever Completed holds.
                string lShown = lBuilding.previewObj.activeSelf ? "previewed" : (lBuilding.Completed ? "built" : "not built");
                // The cast to Vector2 drops z from the printed position.
                lResult.AppendLine(lButton.name + " at " + (Vector2)lButton.transform.position + ": " + lButton.priceTxt.text + ", " + lState + "; " + lBuilding.name + ": " + lShown);
            }
        }
        lResult.AppendLine("screen: " + (lScreen.gameObject.activeSelf ? "open" : "closed"));
        return lResult.ToString();
    }

    private static s_BuildGroup Stage(s_BuildingScreen iScreen, Transform iTown, int iStage, params int[] iPrices)
    {
        s_BuildGroup lStage = LevelScreen.New("stage_" + iStage, iScreen.transform).AddComponent<s_BuildGroup>();
        lStage.buttons = new s_BuildButton[iPrices.Length];
        for (int i = 0; i < iPrices.Length; i++)
        {
            // The building's name carries the same stage and index as its button, which lets
            // Describe's lines be matched up by eye.
            string lName = "building_" + iStage + "_" + i;
            GameObject lObj = LevelScreen.New("button_" + iStage + "_" + i, lStage.transform);
            // Buttons sit 3 units apart starting at x = -3, and each stage sits 2 units higher:
            // stage 0 button 1 lands at (0, 0), and stage 1 button 0 at (-3, 2).
            lObj.transform.position = new Vector3(i * 3f - 3f, iStage * 2f, 0f);
            s_BuildButton lButton = lObj.AddComponent<s_BuildButton>();
            lButton.price = iPrices[i];
            lButton.buildingTarget = Building(lName, iTown);
            lButton.iconObj = LevelScreen.New("icon", lObj.transform);
            lButton.iconObj_gs = LevelScreen.New("icon_gs", lObj.transform);
            lButton.priceObj = LevelScreen.New("price", lObj.transform);
            lButton.priceTxt = lButton.priceObj.AddComponent<TextMeshPro>();
            lButton.manaSprRend = LevelScreen.New("mana", lObj.transform).AddComponent<SpriteRenderer>();
            lButton.animationDuringBuilding = lObj.AddComponent<Animation>();
            lButton.animateButtonDuringBuilding = true;
            // The effect object is not stored on the button; Play starts it as soon as it is
            // built.
            LevelScreen.New("fx", lObj.transform).AddComponent<ParticleSystem>().Play();
            lStage.buttons[i] = lButton;
        }
        return lStage;
    }

    private static s_Building Building(string iName, Transform iTown)
    {
        s_Building lBuilding = LevelScreen.New(iName, iTown).AddComponent<s_Building>();
        lBuilding.buildingObj = LevelScreen.New("building", lBuilding.transform);
        LevelScreen.New("walls", lBuilding.buildingObj.transform).AddComponent<s_BuildingFadeObject>();
        GameObject lRoof = LevelScreen.New("roof", lBuilding.buildingObj.transform);
        lRoof.AddComponent<SpriteRenderer>();
        // The roof is a fade part, but s_Building.Build shows it at once because it starts a
        // fade-in only where doFadeAnimation is true.
        lRoof.AddComponent<s_BuildingFadeObject>().doFadeAnimation = false;
        lBuilding.previewObj = LevelScreen.New("preview", lBuilding.transform);
        // The preview starts hidden; Describe reports a building as previewed only while this
        // object is active.
        lBuilding.previewObj.SetActive(false);
        lBuilding.hideOriginalObjOnPreview = true;
        lBuilding.hideObjectsOnPreview = new GameObject[] { LevelScreen.New("tree", lBuilding.transform) };
        // Setting Completed to false deactivates every s_BuildingFadeObject under buildingObj, so
        // the walls and roof start out hidden.
        lBuilding.Completed = false;
        return lBuilding;
    }
}
