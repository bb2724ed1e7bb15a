using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The level screen's captions, buttons and bonus bars.
/// </summary>
public class s_Gui : MonoBehaviour
{
    public s_Bonus[] bonuses = new s_Bonus[4];

    public TextMeshPro comboCaption;
    public TextMeshPro multiplierCaption;
    public TextMeshPro cardsLeftCaption;
    public TextMeshPro undoCaption;

    public s_Button finishButton;

    /// <summary>
    /// Shows the screen's captions and bars as the game and the profile now stand.
    /// </summary>
    public void ShowGui()
    {
        gameObject.SetActive(true);

        comboCaption.text = s_Game.instance.combo.ToString();
        multiplierCaption.text = s_Game.instance.multiplier.ToString("N1");
        cardsLeftCaption.text = s_Game.instance.sDeck.GetCardsLeft().ToString();
        SetUndoButtonCaption(s_Game.instance.undosLeft);

        int lCount = bonuses.Length;
        for (int i = 0; i < lCount; i++)
        {
            bonuses[i].SetProgressInstant(s_Player.saveData.data[s_Player.saveData.difficulty].bonuses[i]);
        }

        finishButton.gameObject.SetActive(s_Game.instance.sDeck.GetCardsLeft() <= 0);
    }

    public void SetUndoButtonCaption(int iCount)
    {
        undoCaption.text = iCount.ToString();
    }

    /// <summary>
    /// Fades a button in or out at iSpeed (1 is a second); a faded-out button is switched off.
    /// </summary>
    public void ButtonFade(s_Button iButton, bool iShow, float iSpeed)
    {
        StartCoroutine(IButtonFade(iButton, iShow, iSpeed));
    }

    private IEnumerator IButtonFade(s_Button iButton, bool iShow, float iSpeed)
    {
        iButton.gameObject.SetActive(true);
        s_Alpha lAlpha = iButton.GetComponent<s_Alpha>();

        float t = 0f;
        while (t < 1f)
        {
            t = Mathf.Min(1f, t + Time.deltaTime * iSpeed);
            if (lAlpha != null)
                lAlpha.Alpha = iShow ? t : 1f - t;
            yield return null;
        }

        iButton.gameObject.SetActive(iShow);
    }
}
