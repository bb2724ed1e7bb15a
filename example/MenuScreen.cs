/*
 * Builds the menu screen in code, with the new-award template and an awards panel of ten slots,
 * and reports what is on screen. Build calls LevelScreen.Common first and puts the new-award
 * template under the inactive holder that Common returns. It then fills the Menu root while that
 * root is inactive and switches it on at the end. Slot and NewAwardPrefab share Caption, Sprites
 * and Colors for their texts, four panel sprites and four colours. Describe finds which medal a
 * panel shows by where its current sprite sits in that panel's four-sprite array.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part for the menu: the objects that its scene and the new-award prefab would hold.
/// </summary>
public static class MenuScreen
{
    /// <summary>
    /// A menu and a map with the awards panel, closed, over them; the panel has ten slots.
    /// </summary>
    public static s_Awards Build()
    {
        Transform lAssets = LevelScreen.Common();
        // The template sits under the holder that Common keeps inactive, so the popup's own
        // components do not wake on it.
        s_Common.instance.sCommonPrefabs.pNewAward = NewAwardPrefab(lAssets);

        GameObject lScene = new GameObject("Menu");
        // The root is kept inactive so that every panel field is set before any component wakes.
        lScene.SetActive(false);
        LevelScreen.New("MainMenu", lScene.transform).AddComponent<s_MainMenu>();
        LevelScreen.New("Map", lScene.transform).AddComponent<s_Map>();

        s_Awards lAwards = LevelScreen.New("Awards", lScene.transform).AddComponent<s_Awards>();
        lAwards.sAlpha = lAwards.gameObject.AddComponent<s_Alpha>();
        lAwards.objTr = LevelScreen.New("body", lAwards.transform).transform;
        lAwards.shadowRend = LevelScreen.New("shadow", lAwards.transform).AddComponent<SpriteRenderer>();
        lAwards.bgRend = LevelScreen.New("bg", lAwards.transform).AddComponent<SpriteRenderer>();
        lAwards.mmBgObj = LevelScreen.New("mmBg", lAwards.transform);
        lAwards.titleCaption = LevelScreen.New("title", lAwards.objTr).AddComponent<s_Caption>();
        GameObject lBack = LevelScreen.New("backButton", lAwards.objTr);
        lBack.transform.position = new Vector3(0f, -4f, 0f);
        lAwards.backButton = lBack.AddComponent<s_Button>();
        lAwards.backButton.caption = lBack.AddComponent<s_Caption>();
        lAwards.backButton.onClick.AddListener(lAwards.Close);
        // Slots get indexes 0 to 9. The awardsNames and awardsDescriptions arrays are written here
        // but not created, so each must already hold at least ten entries.
        for (int i = 0; i < 10; i++)
        {
            s_awardSlot lSlot = Slot(i, lAwards.objTr);
            lAwards.awardsNames[i] = lSlot.nameText;
            lAwards.awardsDescriptions[i] = lSlot.descriptionText;
        }
        // The panel is deactivated before the root is switched on, so its components stay unwoken
        // and Describe reports the panel as closed.
        lAwards.gameObject.SetActive(false);
        lScene.SetActive(true);
        return lAwards;
    }

    /// <summary>
    /// The array is indexed by medal level: 0 none, 1 bronze, 2 silver, 3 gold. The same index is
    /// used for the position of the panel sprite and for the award value in the profile.
    /// </summary>
    private static readonly string[] medals = { "none", "bronze", "silver", "gold" };

    /// <summary>
    /// What the menu shows now: the new-award popup while it is up, the awards panel with its
    /// slots while it is open, and the profile's medals.
    /// </summary>
    public static string Describe(s_Awards iAwards)
    {
        StringBuilder lResult = new StringBuilder();
        s_awardNew lPopup = Object.FindObjectOfType<s_awardNew>();
        if (lPopup != null)
            lResult.AppendLine("new award: " + lPopup.nameText.text + " - " + lPopup.descriptionText.text + ", " + lPopup.valueText.text + ", " + medals[System.Array.IndexOf(lPopup.pPanelSprites, lPopup.panelRend.sprite)]);
        lResult.AppendLine("awards panel: " + (iAwards.gameObject.activeSelf ? "open" : "closed"));
        if (iAwards.gameObject.activeSelf)
        {
            // Only active slots are found, and they come in hierarchy order, slot_0 to slot_9.
            foreach (s_awardSlot lSlot in iAwards.GetComponentsInChildren<s_awardSlot>())
                lResult.AppendLine("  " + lSlot.nameText.text + ": " + lSlot.valueText.text + ", " + medals[System.Array.IndexOf(lSlot.pPanelSprites, lSlot.panelSprRend.sprite)]);
        }
        List<string> lMedals = new List<string>();
        for (int i = 0; i < s_Player.saveData.awards.Length; i++)
        {
            // Only awards with a value above 0 are listed; the value, 1 to 3, picks the medal
            // name.
            if (s_Player.saveData.awards[i] > 0)
                lMedals.Add(s_TextData.awardsNames[i] + " " + medals[s_Player.saveData.awards[i]]);
        }
        lResult.AppendLine("medals: " + (lMedals.Count > 0 ? string.Join(", ", lMedals) : "none"));
        return lResult.ToString();
    }

    private static s_Caption Caption(string iName, Transform iParent)
    {
        return LevelScreen.New(iName, iParent).AddComponent<s_Caption>();
    }

    private static Sprite[] Sprites(int iCount)
    {
        Sprite[] lSprites = new Sprite[iCount];
        // Each call makes separate Sprite objects, so IndexOf in Describe can tell the four panels
        // apart.
        for (int i = 0; i < iCount; i++)
            lSprites[i] = new Sprite();
        return lSprites;
    }

    private static Color[] Colors()
    {
        // A new array is returned on each call, so titleColors and textColors never share one.
        return new Color[] { Color.gray, new Color(0.8f, 0.5f, 0.2f), new Color(0.75f, 0.75f, 0.75f), new Color(1f, 0.84f, 0f) };
    }

    private static s_awardSlot Slot(int iAward, Transform iParent)
    {
        GameObject lSlotObj = LevelScreen.New("slot_" + iAward, iParent);
        // The slot is created inactive and switched on only after every field is set, so
        // s_awardSlot wakes with its fields complete.
        lSlotObj.SetActive(false);
        s_awardSlot lSlot = lSlotObj.AddComponent<s_awardSlot>();
        lSlot.awardIndex = iAward;
        lSlot.panelSprRend = LevelScreen.New("panel", lSlotObj.transform).AddComponent<SpriteRenderer>();
        lSlot.pPanelSprites = Sprites(4);
        lSlot.iconSprRend = LevelScreen.New("icon", lSlotObj.transform).AddComponent<SpriteRenderer>();
        lSlot.pIconGrayscale = new Sprite();
        lSlot.pIconOpened = new Sprite();
        lSlot.progressTr = LevelScreen.New("progress", lSlotObj.transform).transform;
        lSlot.medalsTr = new Transform[3];
        for (int i = 0; i < 3; i++)
            lSlot.medalsTr[i] = LevelScreen.New("medal_" + i, lSlotObj.transform).transform;
        lSlot.nameText = Caption("name", lSlotObj.transform);
        lSlot.descriptionText = Caption("description", lSlotObj.transform);
        lSlot.valueText = Caption("value", lSlotObj.transform);
        lSlot.titleColors = Colors();
        lSlot.textColors = Colors();
        lSlotObj.SetActive(true);
        return lSlot;
    }

    private static GameObject NewAwardPrefab(Transform iAssets)
    {
        GameObject lPrefab = LevelScreen.New("newAward", iAssets);
        s_awardNew lNew = lPrefab.AddComponent<s_awardNew>();
        lNew.panelRend = LevelScreen.New("panel", lPrefab.transform).AddComponent<SpriteRenderer>();
        lNew.pPanelSprites = Sprites(4);
        // There are ten icon objects, as many as the panel's slots.
        lNew.iconsObjs = new GameObject[10];
        for (int i = 0; i < 10; i++)
            lNew.iconsObjs[i] = LevelScreen.New("icon_" + i, lPrefab.transform);
        lNew.nameText = Caption("name", lPrefab.transform);
        lNew.descriptionText = Caption("description", lPrefab.transform);
        lNew.valueText = Caption("value", lPrefab.transform);
        lNew.anim = lPrefab.AddComponent<Animator>();
        lNew.anim.clipLength = 2f;
        lNew.anim.clipEvent = "FinishEvent";
        lNew.fxs = new ParticleSystem[3];
        for (int i = 0; i < 3; i++)
            lNew.fxs[i] = LevelScreen.New("fx_" + i, lPrefab.transform).AddComponent<ParticleSystem>();
        lNew.titleColors = Colors();
        lNew.textColors = Colors();
        return lPrefab;
    }
}
