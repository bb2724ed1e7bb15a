using System.Collections;
using UnityEngine;

/// <summary>
/// The building screen: its stages of build buttons; a hovered button previews its building and a
/// click on an enabled one builds it.
/// </summary>
public class s_BuildingScreen : MonoBehaviour
{
    public static s_BuildingScreen instance = null;

    public delegate void Callback();

    public Color naPriceColor = Color.gray;
    public Color defaultPriceColor = Color.white;
    public Sprite spriteMana;
    public Sprite spriteMana_gs;

    public bool doStageAnimCheck = false;
    public s_BuildGroup[] stages = new s_BuildGroup[0];
    public s_Alpha sAlpha;

    // Closings per second.
    public float closeSpeed = 2f;

    // While the screen closes, no button previews its building.
    private bool closing = false;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The screen opens with each button brought up to date.
    /// </summary>
    void OnEnable()
    {
        foreach (s_BuildGroup lStage in stages)
        {
            foreach (s_BuildButton lButton in lStage.buttons)
            {
                if (lButton != null)
                    lButton.UpdateButton();
            }
        }
    }

    void Update()
    {
        if (closing)
            return;
        // The mouse of this frame: the buttons' own Update may not have run yet.
        Vector2 lMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        foreach (s_BuildGroup lStage in stages)
        {
            foreach (s_BuildButton lButton in lStage.buttons)
            {
                if ((lButton != null) && lButton.gameObject.activeInHierarchy && lButton.Contains(lMouse))
                {
                    lButton.PreviewUpdate(true);
                    if (Input.GetButtonDown("Fire1") && !lButton.Disabled && !lButton.completed)
                        lButton.Build();
                }
            }
        }
    }

    /// <summary>
    /// The index of the last stage of the unbroken run of completed stages from the first, or -1.
    /// </summary>
    public int GetLastCompletedStage()
    {
        int lResult = -1;
        for (int i = 0; i < stages.Length; i++)
        {
            if (!stages[i].IsCompleted())
                break;
            lResult = i;
        }
        return lResult;
    }

    /// <summary>
    /// Fades the screen out, calls back, then switches the screen off.
    /// </summary>
    public IEnumerator IClose(Callback iCallback)
    {
        closing = true;
        float t = 0f;
        while (t < 1f)
        {
            t = Mathf.Min(1f, t + Time.deltaTime * closeSpeed);
            if (sAlpha != null)
                sAlpha.Alpha = 1f - t;
            yield return null;
        }

        iCallback();
        closing = false;
        gameObject.SetActive(false);
    }
}
