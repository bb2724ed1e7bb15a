/*
 * Tracks ten awards, each with bronze, silver and gold thresholds, and shows the panel that lists
 * them. GetAwardValue reads the player's save data into one number per award. CheckForAward
 * compares that number with the thresholds and the stored medal, and CheckForNewAwards hands the
 * first new medal it finds to NewAward, which spawns a notification and saves the profile. Open
 * and Close fill the captions and run fade-and-scale coroutines, and isAnimating keeps Update from
 * reacting to input until a coroutine ends. While the panel is open it stops input on the main
 * menu and map and hides them; closing restores both.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Class that controls Awards panel.
/// </summary>
public class s_Awards: MonoBehaviour
{
    public s_Button backButton;

    public s_Alpha sAlpha;
    public Transform objTr;
    public SpriteRenderer shadowRend;
    public SpriteRenderer bgRend;

    /// <summary>
    /// Set by Open and Close and cleared when their coroutines finish; Update ignores all input
    /// while it is true.
    /// </summary>
    bool isAnimating = false;

    public GameObject mmBgObj;

    public s_Caption titleCaption;

    Vector3 mPos = new Vector3(0, 0, 0);

    /// <summary>
    /// Ten entries each, filled in Open from s_TextData.awardsNames and awardsDescriptions at the
    /// same index.
    /// </summary>
    public s_Caption[] awardsNames = new s_Caption[10];
    public s_Caption[] awardsDescriptions = new s_Caption[10];

    /// <summary>
    /// Rows are awards and columns are bronze, silver and gold. Row 9 runs downward because a
    /// smaller value is better there, so its thresholds are met at or below the number.
    /// CheckForAward, NewAward and s_awardSlot all index this table as [award, medal].
    /// </summary>
    public static int[,] values = {
        { 10, 17, 22 },     // Mana combo
        { 150, 300, 500 },  // Stars
        { 50, 300, 450 },   // Cards unfreezed
        { 10, 40, 70 },     // Burned cards blow outs
        { 50, 200, 400 },   // Combo 5 counter
        { 15, 50, 92 },     // Unlocked upgrades
        { 100, 250, 500 },  // Total mana collected
        { 10, 30, 60 },     // Cards unrooted
        { 17, 50, 100 },     // Walls destroyed
        { 20, 14, 7 },     // Smallest deck
    };

    /// <summary>
    /// Check if for given parameters player has new award.
    /// </summary>
    /// <returns>-1 when no new awards, 0 - bronze medal, 1 - silver, 2 - gold. </returns>
    /// <param name="iAward">Index in awards array</param>
    static int CheckForAward(int iAward)
    {
        // Returns the lowest medal whose threshold is met and that is not held yet. awards[]
        // stores a medal count (NewAward writes medal index + 1), so awards[iAward] <= i means
        // medal i is still missing. Example for row 0 with maxCombo 18 and awards[0] = 1: bronze
        // is met but held, silver (17) is met and 1 <= 1, so 1 is returned.
        int resultMedal = -1;
        // for each medal
        for (int i = 0; i < 3; i++)
        {
            if ((GetAwardValue(iAward) >= values[iAward, i] && iAward != 9)
             || (GetAwardValue(iAward) <= values[iAward, i] && iAward == 9))
            {
                // check if player already has this medal
                if (s_Player.saveData.awards[iAward] <= i)
                {
                    resultMedal = i;
                    break;
                }
            }
        }
        return resultMedal;
    }

    public static int GetAwardValue(int iAward)
    {
        // Awards 1 to 8 use the best single difficulty, not a sum: each loop reads the three
        // difficulty slots and Mathf.Max picks the largest. Awards 0 and 9 read one profile-wide
        // field, and any other index yields 0.
        int value = 0;
        switch (iAward)
        {
            case 0:
                value = s_Player.saveData.maxCombo;
                break;
            case 1:
                int[] totStarsCollectedPerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totStarsCollectedPerDifficulty[d] = s_Player.GetStarsCollected(d);
                }
                value = Mathf.Max(totStarsCollectedPerDifficulty);
                break;
            case 2:
                int[] totCardsUnfreezedPerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totCardsUnfreezedPerDifficulty[d] = s_Player.saveData.data[d].cardsUnfreezed;
                }
                value = Mathf.Max(totCardsUnfreezedPerDifficulty);
                break;
            case 3:
                int[] totBurnedCardsBlowOutsPerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totBurnedCardsBlowOutsPerDifficulty[d] = s_Player.saveData.data[d].burnedCardsBlowOuts;
                }
                value = Mathf.Max(totBurnedCardsBlowOutsPerDifficulty);
                break;
            case 4:
                int[] totCombo5CountPerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totCombo5CountPerDifficulty[d] = s_Player.saveData.data[d].combo5count;
                }
                value = Mathf.Max(totCombo5CountPerDifficulty);
                break;
            case 5:
                int[] totBuildingUpgradesWereMadePerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totBuildingUpgradesWereMadePerDifficulty[d] = s_Player.BuildingUpgradesWereMadeCommon(d);
                }
                value = Mathf.Max(totBuildingUpgradesWereMadePerDifficulty);
                break;
            case 6:
                int[] totManaCollectedPerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totManaCollectedPerDifficulty[d] = s_Player.saveData.data[d].manaCollected;
                }
                value = Mathf.Max(totManaCollectedPerDifficulty);
                break;
            case 7:
                int[] totCardsUnrootedPerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totCardsUnrootedPerDifficulty[d] = s_Player.saveData.data[d].cardsUnrooted;
                }
                value = Mathf.Max(totCardsUnrootedPerDifficulty);
                break;
            case 8:
                int[] totWallsDestroyedPerDifficulty = new int[3];
                for (int d = 0; d < 3; d++)
                {
                    totWallsDestroyedPerDifficulty[d] = s_Player.saveData.data[d].wallsDestroyed;
                }
                value = Mathf.Max(totWallsDestroyedPerDifficulty);
                break;
            case 9:
                value = s_Player.saveData.minDeckUsing;
                break;
            default:
                break;
        }
        return value;
    }

    public void Open()
    {
        titleCaption.AssignText(s_TextData.awards_title);

        backButton.AssignTextData(s_TextData.awards_buttonBack);
        // Entry i takes text entry i, so the s_TextData arrays need at least as many items as
        // awardsNames.
        for (int count = awardsNames.Length, i = 0; i < count; i++)
        {
            awardsNames[i].AssignText(s_TextData.awardsNames[i]);
            awardsDescriptions[i].AssignText(s_TextData.awardsDescriptions[i]);
        }

        // The object is activated before StartCoroutine because Unity cannot start a coroutine on
        // an inactive object. ExternalInput(false) then stops the main menu and map from handling
        // input under the panel.
        gameObject.SetActive(true);
        ExternalInput(false);

        isAnimating = true;

        StartCoroutine(IOpen());
    }

    public void Close()
    {
        // Setting the flag first keeps Update from calling Close again during the fade.
        isAnimating = true;

        StartCoroutine(IClose());
    }

    /// <summary>
    /// Sets updateInput on the main menu and map singletons and skips whichever one is absent from
    /// the current scene.
    /// </summary>
    void ExternalInput(bool value)
    {
        s_MainMenu sMainMenu = s_MainMenu.instance;
        if (sMainMenu != null)
        {
            sMainMenu.updateInput = value;
        }

        s_Map sMap = s_Map.instance;
        if (sMap != null)
        {
            sMap.updateInput = value;
        }
    }

    /// <summary>
    /// Unlike ExternalInput, these toggle whole GameObjects. IOpen hides them once the panel is
    /// fully shown, and IClose shows them again first.
    /// </summary>
    void MainMenuEnabled(bool value)
    {
        s_MainMenu sMainMenu = s_MainMenu.instance;
        if (sMainMenu != null)
        {
            sMainMenu.gameObject.SetActive(value);
        }
    }

    void MapEnabled(bool value) {
        s_Map sMap = s_Map.instance;
        if (sMap != null) {
            sMap.gameObject.SetActive(value);
        }
    }

    void Update()
    {
        // Input is handled only when no global block is on and no open or close animation is
        // running.
        if (!s_Common.inputIsBlocked && !isAnimating)
        {
            if (Input.GetButtonDown("Cancel")) // If Esc key, close panel
            {
                Close();
            }
            else
            {
                bool mouseOnBody = false;

                // A Fire1 press closes the panel only when s_Button.UpdateCursor returns false, so
                // a click that call handles does not also close the panel.
                mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // if over OK button
                mouseOnBody = !s_Button.UpdateCursor(mPos, gameObject);

                // if left mouse button clicked
                if (Input.GetButtonDown("Fire1") && mouseOnBody)
                {
                    Close();
                }
            }
        }
    }

    IEnumerator IOpen()
    {
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);
        AnimationCurve curve = s_Common.instance.curves[0];
        // The loop advances by unscaled time, so it still runs when Time.timeScale is 0; at speed
        // 1.5 it lasts about 0.67 s.
        float animSpeed = 1.5f;
        float t = 0.0f;

        // The base colors are captured once, so each frame scales the original alpha rather than
        // an already faded one.
        Color shadowCol = shadowRend.color;
        Color bgCol = bgRend.color;

        while (t < 1)
        {
            t += Time.unscaledDeltaTime * animSpeed;
            if (t > 1) t = 1;
            float k = curve.Evaluate(t);
            // Scale grows from 0.8 at k = 0 to 1.0 at k = 1, while alpha follows k.
            float s = 0.8f + k * 0.2f;

            sAlpha.Alpha = k;
            objTr.localScale = new Vector3(s, s, 1);

            shadowRend.color = new Color(shadowCol.r, shadowCol.g, shadowCol.b, shadowCol.a * k);
            bgRend.color = new Color(bgCol.r, bgCol.g, bgCol.b, bgCol.a * k);

            yield return new WaitForEndOfFrame();
        }

        isAnimating = false;
        // The menu and map are hidden only after the panel fully covers them.
        MainMenuEnabled(false);
        MapEnabled(false);
    }

    IEnumerator IClose()
    {
        // The menu and map are shown first so they are visible behind the fading panel.
        MainMenuEnabled(true);
        MapEnabled(true);
        AnimationCurve curve = s_Common.instance.curves[0];
        float animSpeed = 1.5f;
        float t = 0.0f;

        Color shadowCol = shadowRend.color;
        Color bgCol = bgRend.color;

        while (t < 1)
        {
            t += Time.unscaledDeltaTime * animSpeed;
            if (t > 1) t = 1;

            float k = curve.Evaluate(t);
            // Scale shrinks from 1 to 0 as k goes from 0 to 1.
            float s = 1 - k * 1.0f;

            sAlpha.Alpha = 1 - k;
            objTr.localScale = new Vector3(s, s, 1);

            shadowRend.color = new Color(shadowCol.r, shadowCol.g, shadowCol.b, shadowCol.a * (1 - k));
            bgRend.color = new Color(bgCol.r, bgCol.g, bgCol.b, bgCol.a * (1 - k));

            yield return new WaitForEndOfFrame();
        }

        // Full alpha is restored before deactivation because the next IOpen reads its base colors
        // from these renderers. Leaving alpha at 0 would keep the shadow and background invisible
        // on the next open.
        shadowRend.color = new Color(shadowCol.r, shadowCol.g, shadowCol.b, shadowCol.a);
        bgRend.color = new Color(bgCol.r, bgCol.g, bgCol.b, bgCol.a);
        ExternalInput(true);
        isAnimating = false;
        gameObject.SetActive(false);
        sAlpha.initialized = false;
    }

    /// <summary>
    /// Shows at most one award per call, because the loop returns at the first award with a new
    /// medal. NewAward sets s_Common.isNewAwardNow, and while it stays set further calls do
    /// nothing. A null prefab falls back to the common new-award prefab; if that is also null, the
    /// award is passed over without saving.
    /// </summary>
    public static void CheckForNewAwards(GameObject prefab) {
        // check if we can show next award
        if (!s_Common.isNewAwardNow) {
            int newMedal = -1;

            // for each award
            int maxAwards = 10;
            for (int i = 0; i < maxAwards; i++) {
                newMedal = CheckForAward(i);
                // if we have new award
                if (newMedal != -1) {
                    if (prefab == null) {
                        prefab = s_Common.instance.sCommonPrefabs.pNewAward;
                    }

                    // Create new award UI panel
                    if (prefab != null) {
                        NewAward(prefab, i, newMedal + 1);
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// iMedal is 1-based (bronze 1, gold 3). It reads values at iMedal - 1 and is stored as is in
    /// awards[], which CheckForAward treats as a medal count. The profile is saved at once so the
    /// same medal is not granted again.
    /// </summary>
    public static void NewAward(GameObject prefab, int iAward, int iMedal) {
        s_Common.isNewAwardNow = true;

        GameObject awardGo = Instantiate(prefab, s_Const.newAwardPosition, Quaternion.identity);
        awardGo.name = "NewAward";
        s_awardNew awardScr = awardGo.GetComponent<s_awardNew>();

        string value = values[iAward, iMedal - 1].ToString();
        awardScr.Init(iAward, iMedal, value);

        // save awards
        s_Player.saveData.awards[iAward] = iMedal;
        // save new awards
        s_SaveData.SaveCurrentProfile();
    }
}
