/*
 * Shows one award's progress each time the slot is enabled. It reads the value from
 * s_Awards.GetAwardValue, scales the progress bar, counts the medals earned, places the medal
 * markers, then sets the text and colors. OnEnable runs these steps in this order because marker
 * visibility, sprites and colors all read bestMedal. Award 9 uses inverted comparisons because a
 * smaller value is better there.
 */
using UnityEngine;

/// <summary>
/// Class that controls a single award slot.
/// </summary>
public class s_awardSlot: MonoBehaviour
{
    public int awardIndex;
    int awardValue;
    /// <summary>
    /// The number of thresholds met, from 0 to 3. It indexes pPanelSprites, titleColors and
    /// textColors, so each of those needs four entries.
    /// </summary>
    int bestMedal = 0;

	public SpriteRenderer panelSprRend;
    Sprite progressSpr;
    public Sprite[] pPanelSprites;
	public SpriteRenderer iconSprRend;
    public Sprite pIconGrayscale;
    public Sprite pIconOpened;

    public Transform progressTr;
    float progress = 0;
    public Transform[] medalsTr;

    public s_Caption nameText;
    public s_Caption descriptionText;
    public s_Caption valueText;

    public Color[] titleColors = new Color[4];
    public Color[] textColors = new Color[4];

    // // p r o p e r t i e s
    
    public float Progress {
        get { return progress; }
        set {
            progress = value;
            if (progressSpr != null) {
                Destroy(progressSpr);
            }

            // Only the bar's x scale changes, so the value is expected to lie between 0 and 1;
            // OnEnable clamps it to that range.
            Vector3 pts = progressTr.localScale;
            progressTr.localScale = new Vector3(progress, pts.y, pts.z);
        }
    }

    void GenerateMedalsPos() {
        for (int i = 0; i < 2; i++) {
            // Bronze and silver markers sit at their threshold's share of gold along a bar from
            // -1.085 to 1.085. For Stars, 150/500 = 0.3 gives x = -0.434.
            float percent = s_Awards.values[awardIndex, i] / (float)s_Awards.values[awardIndex, 2];
            if (awardIndex == 9) {
                int medalValue = s_Awards.values[awardIndex, i];
                int bronzeValue = s_Awards.values[awardIndex, 0];
                int goldValue = s_Awards.values[awardIndex, 2];
                // For award 9 this is 1 - medalValue/20 + 7/20; bronze 20 gives 0.35 and silver 14
                // gives 0.65.
                percent = 1f - medalValue / (float)bronzeValue + (goldValue / (float)bronzeValue);
            }
            Vector3 lp = medalsTr[i].localPosition;
            medalsTr[i].localPosition = new Vector3(-1.085f + (percent * 2.17f), lp.y, lp.z);
            // A marker stays visible only while its medal is not yet earned.
            medalsTr[i].gameObject.SetActive(i >= bestMedal);
        }
        medalsTr[2].gameObject.SetActive(bestMedal < 3);
    }

    void UpdateValueText() {
        int indx = 0;
        // Shows the value over the next threshold, or the plain value once gold is reached; Stars
        // at 200 shows 200/300.
        if (awardValue >= s_Awards.values[awardIndex, 2]) {
            valueText.text = awardValue.ToString();
        } else {
            for (int i = 0; i < 2; i++) {
                if (awardValue >= s_Awards.values[awardIndex, i]) {
                    indx = i + 1;
                }
            }
            valueText.text = awardValue + "/" + s_Awards.values[awardIndex, indx];
        }

        // For award 9 with no medal and minDeckUsing at least 7777, the text reads ?/20. Above the
        // gold threshold it shows the next smaller target: 16 shows 16/14 and 10 shows 10/7.
        if (awardIndex == 9) { // minDeck
            if (bestMedal <= 0 && s_Player.saveData.minDeckUsing >= 7777) {
                valueText.text = "?/" + s_Awards.values[awardIndex, 0];
            } else {
                valueText.text = awardValue.ToString();
                if (awardValue > s_Awards.values[awardIndex, 2]) {
                    for (int i = 0; i < 2; i++) {
                        if (awardValue <= s_Awards.values[awardIndex, i]) {
                            indx = i + 1;
                        }
                    }
                    valueText.text = awardValue + "/" + s_Awards.values[awardIndex, indx];
                }
            }
        }
    }

    /// <summary>
    /// Update medal value and panel/icon sprite
    /// </summary>
    void UpdateMedalValueAndSprite()
    {
        bestMedal = 0;
        for (int i = 0; i < 3; i++)
        {
            if ((awardValue >= s_Awards.values[awardIndex, i] && awardIndex != 9)
             || (awardValue <= s_Awards.values[awardIndex, i] && awardIndex == 9))
            {
                bestMedal = i + 1;
            }
        }

        panelSprRend.sprite = pPanelSprites[bestMedal];
        if (bestMedal >= 1)
        {
            iconSprRend.sprite = pIconOpened;
        }
        else {
            iconSprRend.sprite = pIconGrayscale;
        }
    }

    void UpdateTextColor() {
        nameText.color = titleColors[bestMedal];
        descriptionText.color = textColors[bestMedal];
        valueText.color = textColors[bestMedal];
    }

    void UpdateAwardValue()
    {
        awardValue = s_Awards.GetAwardValue(awardIndex);
    }

    void OnEnable() {
        UpdateAwardValue();

        float percent = (float)awardValue / s_Awards.values[awardIndex, 2];
        if (awardIndex == 9) { // minDeck
            int bronzeValue = s_Awards.values[awardIndex, 0];
            int goldValue = s_Awards.values[awardIndex, 2];
            // This is the same mapping used in GenerateMedalsPos: 7 maps to 1 and 10 maps to 0.85.
            // Values below 7 exceed 1 and values above 27 fall below 0, and both are clamped next.
            percent = 1f - awardValue / (float)bronzeValue + (goldValue / (float)bronzeValue);
        }
        if (percent > 1) {
            percent = 1;
        } else if (percent < 0) {
            percent = 0;
        }
        Progress = percent;

        UpdateMedalValueAndSprite();
        GenerateMedalsPos();
        UpdateValueText();
        UpdateTextColor();
    }
}
