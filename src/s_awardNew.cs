/*
 * A popup for a newly won award. Init places it at a fixed position, picks the panel sprite and
 * text colours by medal index, shows only the icon for the award index, fills the name and
 * description from the text tables, sets the value text and emits particle bursts. Start keeps the
 * object alive across scene loads. FinishEvent clears the global award flag, has the awards check
 * for any further award, and destroys the popup.
 */
using UnityEngine;

public class s_awardNew : MonoBehaviour
{
    public static s_awardNew instance = null;

    public SpriteRenderer panelRend;
    public Sprite[] pPanelSprites;
    public GameObject[] iconsObjs;
    public s_Caption nameText;
    public s_Caption descriptionText;
    public s_Caption valueText;
    public Animator anim;
    public ParticleSystem[] fxs;

    /// <summary>
    /// Indexed by medal index, so medal values must stay within these four entries and within
    /// pPanelSprites.
    /// </summary>
    public Color[] titleColors = new Color[4];
    public Color[] textColors = new Color[4];

    private int awardIndex = 0;
    private int medalIndex = 0;
    private string value;


    public void Init(int iAward, int iMedal, string iValue)
    {
        // The static instance is set in Init, not in Start or Awake.
        instance = this;

        transform.position = s_Const.newAwardPosition;

        awardIndex = iAward;
        medalIndex = iMedal;
        value = iValue;

        panelRend.sprite = pPanelSprites[medalIndex];

        int iconCount = iconsObjs.Length;
        for(int i=0; i<iconCount; i++)
        {
            if(iconsObjs[i]!=null)
            {
                // Only the icon whose index equals iAward stays active; null slots are skipped.
                iconsObjs[i].SetActive( (i==iAward) );
            }
        }

        UpdateTextColor();
		nameText.AssignText( s_TextData.awardsNames[awardIndex] );
        descriptionText.AssignText( s_TextData.awardsDescriptions[awardIndex] );
        valueText.text = value;

        // Up to three particle systems emit 150, 90 and 50 particles; missing or null entries are
        // skipped.
        if(fxs.Length>=1)
            if(fxs[0]!=null)
                fxs[0].Emit( 150 );
        if(fxs.Length>=2)
            if(fxs[1]!=null)
                fxs[1].Emit( 90 );
        if(fxs.Length>=3)
            if(fxs[2]!=null)
                fxs[2].Emit( 50 );
    }

    void Start()
    {
        DontDestroyOnLoad( gameObject );
    }

    public void FinishEvent ()
    {
        s_Common.isNewAwardNow = false;
        // This popup object is passed along before Destroy, which Unity carries out only after the
        // current update.
        s_Awards.CheckForNewAwards( gameObject );
        Destroy( gameObject );
    }


    private void UpdateTextColor ()
    {
        nameText.color = titleColors[medalIndex];
        descriptionText.color = textColors[medalIndex];
        valueText.color = textColors[medalIndex];
    }
}
