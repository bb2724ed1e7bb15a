using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hammer's blow: each wall card loses one wall level, and it goes when its blow is done.
/// </summary>
public class s_HummerImpulse : MonoBehaviour
{
    public void StartImpulse()
    {
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_card_hummerAttack);

        List<s_LevelCard> lWallCards = s_Level.instance.GetWallCards();
        int lCount = lWallCards.Count;
        for (int i = 0; i < lCount; i++)
        {
            lWallCards[i].cardInfo.wall--;
            if (lWallCards[i].cardInfo.wall <= 0)
            {
                s_Player.saveData.data[s_Player.saveData.difficulty].wallsDestroyed++;
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_wall_explosion);
            }
            else
            {
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_wall_hit);
            }
            lWallCards[i].UpdateCard();
        }

        Destroy(gameObject);
    }
}
