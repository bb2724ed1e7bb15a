/*
 * Groups the AudioSource references for sound effects into one serializable struct, so that a
 * component holding it can have each source assigned in the Unity inspector. The fields hold
 * sources rather than clips, so each assigned source keeps its own volume and other settings. A
 * field left unassigned stays null.
 */
using UnityEngine;

[System.Serializable]
public struct TSfxNames
{
    /// <summary>
    /// Button feedback sounds come first, then sounds for the map, levels, cards and board effects.
    /// </summary>
    public AudioSource sfx_button_click;
    public AudioSource sfx_button_over;

    public AudioSource sfx_startLevel;
    public AudioSource sfx_map_open;
    public AudioSource sfx_results_open;
    public AudioSource sfx_results_star;
    public AudioSource sfx_build_0;
    public AudioSource sfx_map_levelClick;
    public AudioSource sfx_bonusComplete;
    public AudioSource sfx_shopBuyCard;
    public AudioSource sfx_panel_open;
    public AudioSource sfx_message_open;
    public AudioSource sfx_skipedMove;
    public AudioSource sfx_comboStart;
    public AudioSource sfx_comboComplete;
    public AudioSource sfx_plank_destroy;
    public AudioSource sfx_coin_collect;
    public AudioSource sfx_mana_collect;
    public AudioSource sfx_spider_show;
    public AudioSource sfx_spider_kill;
    /// <summary>
    /// This is the only array field, so one of several sources is chosen here rather than a single
    /// fixed one. An empty or unassigned array leaves nothing to play.
    /// </summary>
    public AudioSource[] sfx_bonusActivate;
    public AudioSource sfx_asteroidExplosion;
    public AudioSource sfx_lightningTarget_0;

    public AudioSource sfx_rootsStart;
    public AudioSource sfx_rootsHit;

    public AudioSource sfx_card_match;
    public AudioSource sfx_card_matchWild;
    public AudioSource sfx_card_undoMatch;
    public AudioSource sfx_card_fail;
    public AudioSource sfx_card_pickDeck;
    public AudioSource sfx_card_undokDeck;
    public AudioSource sfx_card_pickWild;
    public AudioSource sfx_card_undoWild;

    public AudioSource sfx_freezedCard_destroy;
    public AudioSource sfx_card_unlock;

    public AudioSource sfx_armor_suiteExp;
    public AudioSource sfx_armor_explosion;

    public AudioSource sfx_card_pickKey;

    public AudioSource sfx_card_pickTorch;
    public AudioSource sfx_card_pickFire;
    public AudioSource sfx_card_moveBurnedTorch;

    public AudioSource sfx_card_hummerAttack;
    public AudioSource sfx_wall_hit;
    public AudioSource sfx_wall_explosion;

    public AudioSource sfx_card_pickWater;
    public AudioSource sfx_fire_blowOut;

    public AudioSource sfx_card_pickScythe;
}
