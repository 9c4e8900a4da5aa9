/*
 * Plain data record for one playable character. It holds string references to its art, prefab and
 * victory-screen assets, integer skill ratings, state and a numeric id. The sound fields default
 * to 11, 8 and 24 unless a given instance sets other values.
 */
using UnityEngine;


public class Character : NEObject
{
    public string id;
    public string name;
    public string convoName;
    public string image;
    public string head;
    public string prefab;
    public string description;
    public string attackDescription;
    public string superImage;
    public string superBg;
    public int skill_speed;
    public int skill_fire;
    public int skill_range;
    public int skill_melee;
    public int skill_rate;
    public string victory_image;
    public string victory_arrow;
    public string victory_bg;
    public string victory_quote;
    public string skinPrefix;
    public string m_unlockable;

    public CharacterState m_state;
    public int m_id;


    public int sound_jump = 11;
    public int sound_hit = 8;
    public int sound_death = 24;


}
