/*
 * Builds in code the objects a level screen needs, and turns its state into text lines. Common
 * makes the shared camera, audio, music and prefab set, and every screen builder calls it first.
 * Build then adds the game, its GUI, the cursor and the level under an inactive root, switches the
 * root on, and only then loads the level. New creates every object. Card formats one card, and
 * Describe walks the live screen through the static instance fields of s_Game, s_Level, s_Cursor,
 * s_Spider and s_Roots.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// The host's part: builds the objects that the level screen's scene and prefabs would hold, and
/// tells what the screen shows.
/// </summary>
public static class LevelScreen
{
    /// <summary>
    /// Builds the scene, switches it on and loads the level into it; the frames that follow start
    /// the level.
    /// </summary>
    public static s_Game Build(int iLocation, int iLevel)
    {
        // Common runs first, so the camera, audio and prefabs are already awake before any of the
        // level's components wake.
        Common();

        GameObject lScreen = new GameObject("LevelScreen");
        // The root stays inactive while it is filled, so no component under it wakes with its
        // references still unset.
        lScreen.SetActive(false);
        s_Game lGame = New("Game", lScreen.transform).AddComponent<s_Game>();
        lGame.sDeck = New("Deck", lGame.transform).AddComponent<s_Deck>();
        lGame.sDeck.transform.position = new Vector3(-3f, -4f, 0f);
        lGame.sUndo = New("Undo", lGame.transform).AddComponent<s_Undo>();
        lGame.sWildCards = New("WildCards", lGame.transform).AddComponent<s_WildCards>();
        lGame.sWildCards.transform.position = new Vector3(2f, -4f, 0f);
        lGame.sResults = New("Results", lGame.transform).AddComponent<s_Results>();
        lGame.sResults.starObjs = new GameObject[] { New("star_0", lGame.sResults.transform), New("star_1", lGame.sResults.transform), New("star_2", lGame.sResults.transform) };
        // Results start hidden; Describe prints the results line only once this object is active.
        lGame.sResults.gameObject.SetActive(false);
        lGame.sGui = Gui(lGame.transform);

        s_Level lLevel = New("Level", lGame.transform).AddComponent<s_Level>();
        // tr caches the transform that Describe later searches for s_Group children.
        lLevel.tr = lLevel.transform;

        Cursor(lScreen.transform);
        GameObject lLight = New("CursorLight", lScreen.transform);
        lLight.AddComponent<Light>();
        s_CursorLight lCursorLight = lLight.AddComponent<s_CursorLight>();
        lCursorLight.tr = lLight.transform;
        lCursorLight.min = new Vector2(-5f, -4f);
        lCursorLight.max = new Vector2(5f, 4f);
        // Build creates the spider and the roots, and Describe reads s_Spider.instance and
        // s_Roots.instance with no null check, so both must exist before Describe is called.
        New("CheatsInput", lScreen.transform).AddComponent<s_CheatsInput>();
        New("Spider", lScreen.transform).AddComponent<s_Spider>();
        New("Roots", lScreen.transform).AddComponent<s_Roots>();

        // The scene's objects are awake, the spider and the roots found, before the level loads.
        lScreen.SetActive(true);
        lLevel.Load(iLocation, iLevel);
        return lGame;
    }

    /// <summary>
    /// A new scene with what every screen holds: the camera, s_Common, the sounds, the music and the
    /// level prefabs. Prefabs live under the inactive holder that it returns.
    /// </summary>
    public static Transform Common()
    {
        Host.UnloadScene();

        GameObject lCommon = new GameObject("Common");
        // This object is switched on only at the end, once the prefab fields are assigned, so
        // s_Common, s_Audio and s_Prefabs wake with them set.
        lCommon.SetActive(false);
        // The holder has no parent, so its own inactive state is not changed when lCommon is
        // switched on below; everything put under it stays asleep.
        GameObject lAssets = New("Prefabs", null);
        lAssets.SetActive(false);
        New("Main Camera", lCommon.transform).AddComponent<Camera>();
        s_Common lSCommon = New("Common", lCommon.transform).AddComponent<s_Common>();
        lSCommon.curves = new AnimationCurve[] { new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)) };
        s_Audio lAudio = New("Audio", lCommon.transform).AddComponent<s_Audio>();
        lAudio.sfx = Sounds(lAudio.transform);
        s_MusicAndAmbience lMusic = New("Music", lCommon.transform).AddComponent<s_MusicAndAmbience>();
        lMusic.tracks = new AudioSource[] { New("track_0", lMusic.transform).AddComponent<AudioSource>(), New("track_1", lMusic.transform).AddComponent<AudioSource>() };

        s_Prefabs lPrefabs = New("Prefabs", lCommon.transform).AddComponent<s_Prefabs>();
        lPrefabs.pLevelCard = CardPrefab(lAssets.transform);
        // The deck and the level share one card template object.
        lPrefabs.pDeckCard = lPrefabs.pLevelCard;
        lPrefabs.pGroup = New("group", lAssets.transform);
        lPrefabs.pGroup.AddComponent<s_Group>();
        lPrefabs.pEffects.pHummerImpulse = New("hummerImpulse", lAssets.transform);
        lPrefabs.pEffects.pHummerImpulse.AddComponent<s_HummerImpulse>();
        // Switching this on wakes the audio, the music, s_Common and s_Prefabs, but the prefab
        // holder stays inactive.
        lCommon.SetActive(true);
        return lAssets.transform;
    }

    /// <summary>
    /// A null parent leaves the object at the scene root. Setting transform.parent keeps the world
    /// position, so callers that later set transform.position are working in world coordinates.
    /// </summary>
    public static GameObject New(string iName, Transform iParent)
    {
        GameObject lObject = new GameObject(iName);
        if (iParent != null)
            lObject.transform.parent = iParent;
        return lObject;
    }

    // One AudioSource for every sound slot.
    private static TSfxNames Sounds(Transform iParent)
    {
        object lSfx = new TSfxNames();
        foreach (FieldInfo lField in typeof(TSfxNames).GetFields())
        {
            if (lField.FieldType == typeof(AudioSource))
                lField.SetValue(lSfx, New(lField.Name, iParent).AddComponent<AudioSource>());
            else
            {
                AudioSource[] lSources = new AudioSource[4];
                for (int i = 0; i < lSources.Length; i++)
                    lSources[i] = New(lField.Name + "_" + i, iParent).AddComponent<AudioSource>();
                lField.SetValue(lSfx, lSources);
            }
        }
        return (TSfxNames)lSfx;
    }

    private static GameObject CardPrefab(Transform iParent)
    {
        // The card lives under the inactive holder, so its components do not wake on the template
        // itself.
        GameObject lCardObj = New("card", iParent);
        s_LevelCard lCard = lCardObj.AddComponent<s_LevelCard>();
        lCard.iconRend = New("icon", lCardObj.transform).AddComponent<SpriteRenderer>();
        lCard.freezedRend_front = New("freezed_front", lCardObj.transform).AddComponent<SpriteRenderer>();
        lCard.freezedRend_back = New("freezed_back", lCardObj.transform).AddComponent<SpriteRenderer>();
        lCard.webRend = New("web", lCardObj.transform).AddComponent<SpriteRenderer>();
        lCard.lockedObj = New("locked", lCardObj.transform);
        lCard.lockedObj.AddComponent<Animation>();
        lCard.lockedObj.AddComponent<s_UnlockCardAnim>().parentCard = lCard;
        lCard.burnedObj = New("burned", lCardObj.transform);
        lCard.burnedObj.AddComponent<Animation>();
        lCard.rootsObj = New("roots", lCardObj.transform);
        lCard.wallObj = New("wall", lCardObj.transform);
        lCard.armorObj = New("armor", lCardObj.transform);
        lCard.manaObj = New("mana", lCardObj.transform);
        lCard.moneyObj = New("money", lCardObj.transform);
        return lCardObj;
    }

    private static s_Gui Gui(Transform iParent)
    {
        s_Gui lGui = New("Gui", iParent).AddComponent<s_Gui>();
        // The loop runs over the bonuses array that s_Gui already holds, so that array's length
        // sets how many bars are made. Each bar's kind is its index, which s_Bonus.Activate uses
        // for the profile slot and the sound; kind 3 is the bar it holds back while the cursor
        // carries something.
        for (int i = 0; i < lGui.bonuses.Length; i++)
        {
            lGui.bonuses[i] = New("bonus_" + i, lGui.transform).AddComponent<s_Bonus>();
            lGui.bonuses[i].kind = i;
            lGui.bonuses[i].progressTr = New("progress", lGui.bonuses[i].transform).transform;
        }
        lGui.comboCaption = New("combo", lGui.transform).AddComponent<TextMeshPro>();
        lGui.multiplierCaption = New("multiplier", lGui.transform).AddComponent<TextMeshPro>();
        lGui.cardsLeftCaption = New("cardsLeft", lGui.transform).AddComponent<TextMeshPro>();
        lGui.undoCaption = New("undo", lGui.transform).AddComponent<TextMeshPro>();
        GameObject lFinish = New("finishButton", lGui.transform);
        lFinish.AddComponent<s_Alpha>();
        lGui.finishButton = lFinish.AddComponent<s_Button>();
        lGui.finishButton.caption = lFinish.AddComponent<s_Caption>();
        // The GUI starts hidden, but Describe still reads its captions and bars, because they
        // exist whether or not it is active.
        lGui.gameObject.SetActive(false);
        return lGui;
    }

    private static void Cursor(Transform iParent)
    {
        s_Cursor lCursor = New("Cursor", iParent).AddComponent<s_Cursor>();
        lCursor.tr = lCursor.transform;
        lCursor.cursorObj = New("cursor", lCursor.transform);
        lCursor.pickedObjects = New("picked", lCursor.transform);
        Transform lPicked = lCursor.pickedObjects.transform;
        // There are seven carried items, the same count as the non-None values of TPickedObject.
        lCursor.pickedKeyTr = Carried("key", lPicked);
        lCursor.pickedTorchTr = Carried("torch", lPicked);
        lCursor.pickedFireTr = Carried("fire", lPicked);
        lCursor.pickedBurningTorch = Carried("burningTorch", lPicked);
        lCursor.pickedAsteroid = Carried("asteroid", lPicked);
        lCursor.pickedWaterTr = Carried("water", lPicked);
        lCursor.pickedScytheTr = Carried("scythe", lPicked);
    }

    private static Transform Carried(string iName, Transform iParent)
    {
        GameObject lObject = New(iName, iParent);
        // Each item is returned inactive, so nothing shows as carried at the start.
        lObject.SetActive(false);
        return lObject.transform;
    }

    /// <summary>
    /// The array is indexed by number minus 2: number 11 maps to J, and 14 maps to A.
    /// </summary>
    private static readonly string[] numbers = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };
    /// <summary>
    /// The array is indexed by suit &amp; 3, so only the low two bits pick the letter: suit 5
    /// prints D.
    /// </summary>
    private static readonly string[] suits = { "C", "D", "H", "S" };

    /// <summary>
    /// A card as the screen shows it: number and suit or its item when face up, "##" when face down;
    /// "*" marks a clickable board card, and its obstacles follow.
    /// </summary>
    public static string Card(s_LevelCard iCard)
    {
        TCardInfo lInfo = iCard.cardInfo;
        // A card is face up unless its status is Closed or DeckClosed; isTurnedOver shows the face
        // of a closed card too.
        bool lFaceUp = (iCard.status != TCardStatus.Closed && iCard.status != TCardStatus.DeckClosed) || iCard.isTurnedOver;
        string lFace = "##";
        if (lFaceUp)
        {
            // Default and Axe cards print number and suit. A number outside 2 to 14 prints as
            // plain digits, so number 15 with suit 0 reads 15C. Any other kind prints the kind's
            // name.
            if (lInfo.kind == TCardKind.Default || lInfo.kind == TCardKind.Axe)
                lFace = (lInfo.number >= 2 && lInfo.number <= 14 ? numbers[lInfo.number - 2] : lInfo.number.ToString()) + suits[lInfo.suit & 3];
            else
                lFace = lInfo.kind.ToString();
        }
        StringBuilder lResult = new StringBuilder(lFace);
        // The star needs both Clickable and the Opened status, so a clickable card in the deck
        // statuses gets none.
        if (iCard.Clickable && iCard.status == TCardStatus.Opened)
            lResult.Append('*');
        // Obstacles are appended in this fixed order; wall also prints its count, for example wall
        // 2.
        if (lInfo.locked > 0) lResult.Append(" locked");
        if (lInfo.freezed) lResult.Append(" frozen");
        if (lInfo.blocked > 0) lResult.Append(" blocked");
        if (lInfo.burned) lResult.Append(" burned");
        if (lInfo.wrapped) lResult.Append(" web");
        if (lInfo.rooted > 0) lResult.Append(" roots");
        if (lInfo.wall > 0) lResult.Append(" wall" + lInfo.wall);
        if (iCard.isArmored()) lResult.Append(" armor");
        return lResult.ToString();
    }

    /// <summary>
    /// What the level screen shows now.
    /// </summary>
    public static string Describe()
    {
        s_Game lGame = s_Game.instance;
        StringBuilder lResult = new StringBuilder();
        // Groups are numbered by their order in the level's hierarchy, not by any index stored on
        // the group.
        s_Group[] lGroups = s_Level.instance.tr.GetComponentsInChildren<s_Group>();
        for (int i = 0; i < lGroups.Length; i++)
        {
            List<string> lCards = new List<string>();
            foreach (s_LevelCard lCard in lGroups[i].cards)
            {
                // Null entries and inactive cards are left out, so a card whose object is switched
                // off drops from its group's line.
                if (lCard != null && lCard.gameObject.activeSelf)
                    lCards.Add("[" + Card(lCard) + "]");
            }
            lResult.AppendLine("group " + i + ": " + string.Join(" ", lCards));
        }
        s_LevelCard lTop = lGame.sDeck.GetTopCard();
        // A null top card prints as empty.
        lResult.AppendLine("deck: " + lGame.sDeck.GetCardsLeft() + " left, open pile: " + (lTop != null ? Card(lTop) : "empty"));
        lResult.AppendLine("combo: " + lGame.sGui.comboCaption.text + ", multiplier: " + lGame.sGui.multiplierCaption.text + ", undos left: " + lGame.sGui.undoCaption.text);
        List<string> lWild = new List<string>();
        foreach (s_LevelCard lCard in lGame.sWildCards.GetComponentsInChildren<s_LevelCard>())
            lWild.Add(lCard.cardInfo.number.ToString());
        lResult.AppendLine("wild fan: [" + string.Join(" ", lWild) + "]");
        List<string> lBonuses = new List<string>();
        foreach (s_Bonus lBonus in lGame.sGui.bonuses)
            lBonuses.Add(lBonus.progress.ToString("0.##"));
        lResult.AppendLine("bonuses: " + string.Join(" ", lBonuses));
        s_Cursor lCursor = s_Cursor.instance;
        // The cursor line is left out when no s_Cursor instance exists.
        if (lCursor != null)
            lResult.AppendLine("cursor: " + (Vector2)lCursor.tr.position + ", carrying: " + lCursor.picked);
        if (s_Spider.instance.gameObject.activeSelf)
            lResult.AppendLine("spider");
        if (s_Roots.instance.gameObject.activeSelf)
            lResult.AppendLine("roots");
        if (lGame.sResults.gameObject.activeSelf)
            lResult.AppendLine("results: " + lGame.sResults.stars + " stars");
        return lResult.ToString();
    }
}
