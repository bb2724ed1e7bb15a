using UnityEngine;

/// <summary>
/// One bonus bar of the level screen; a full bar can be spent.
/// </summary>
public class s_Bonus : MonoBehaviour
{
    public int kind = 0;
    public float progress = 0f;
    public Transform progressTr;

    public void SetProgressInstant(float iValue)
    {
        progress = iValue;
        if (progressTr != null)
            progressTr.localScale = new Vector3(progress, 1f, 1f);
    }

    /// <summary>
    /// Spends a full bar, in the profile too, and hands its kind to the cursor; the asteroid's bar
    /// stays full while the cursor carries something and can't take it.
    /// </summary>
    public void Activate()
    {
        if (progress >= 1f && (kind != 3 || s_Cursor.instance.picked == TPickedObject.None))
        {
            SetProgressInstant(0f);
            s_Player.saveData.data[s_Player.saveData.difficulty].bonuses[kind] = 0f;
            AudioSource[] lSounds = s_Audio.instance.sfx.sfx_bonusActivate;
            if ((lSounds != null) && (kind < lSounds.Length))
                s_Audio.instance.PlaySfx(lSounds[kind]);
            s_Cursor.instance.PickBonus(kind);
        }
    }
}
