/*
 * Defines RuneData, the object Json.NET builds from each file under COBJECTS/RUNE, and small
 * record types that it and ItemData share. Each requirement type pairs a restrict flag with a list
 * of names, and the grant and adjustment types pair a type string with a number. Fields bind by
 * JsonProperty to keys of the same name, and absent keys leave nulls, zeros or false.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Rendering;

[System.Serializable]
public class RuneData
{
    [JsonProperty("obj_name")]
    public string obj_name;

    [JsonProperty("obj_icon")]
    public int obj_icon;

    [JsonProperty("obj_scale")]
    public float[] obj_scale;

    [JsonProperty("item_race_req")]
    public ItemRaceRequirement item_race_req;

    [JsonProperty("item_class_req")]
    public ItemClassRequirement item_class_req;

    [JsonProperty("item_disc_req")]
    public ItemDiscRequirement item_disc_req;

    [JsonProperty("item_sex_req")]
    public string item_sex_req;

    [JsonProperty("item_user_power_action")]
    public ItemUserPowerAction[] item_user_power_action;

    [JsonProperty("item_power_grant")]
    public ItemUserPowerGrant[] item_power_grant;

    [JsonProperty("rune_type")]
    public string rune_type;

    [JsonProperty("rune_sub_type")]
    public string rune_sub_type;

    [JsonProperty("rune_is_standard_character_creation")]
    public bool rune_is_standard_character_creation;

    [JsonProperty("rune_creation_cost")]
    public int rune_creation_cost;

    [JsonProperty("rune_sex")]
    public string rune_sex;

    [JsonProperty("rune_class_icon")]
    public int rune_class_icon;

    [JsonProperty("rune_health")]
    public int rune_health;

    [JsonProperty("rune_mana")]
    public int rune_mana;

    [JsonProperty("rune_stamina")]
    public int rune_stamina;

    [JsonProperty("rune_dsc")]
    public string rune_dsc;

    [JsonProperty("rune_fx_txt")]
    public string rune_fx_txt;

    [JsonProperty("rune_attr_adj")]
    public AttrAdj[] rune_attr_adj;

    [JsonProperty("rune_max_attr_adj")]
    public AttrAdj[] rune_max_attr_adj;

    [JsonProperty("rune_scale_factor")]
    public float[] rune_scale_factor;

    [JsonProperty("rune_skill_grant")]
    public SkillGrant[] rune_skill_grant;

    [JsonProperty("rune_skill_adj")]
    public SkillAdj[] rune_skill_adj;
}

/// <summary>
/// Used by both RuneData and ItemData, so a change to its keys affects parsing of both file kinds;
/// the same applies to the class and discipline requirement types below.
/// </summary>
[System.Serializable]
public class ItemRaceRequirement
{
    [JsonProperty("restrict")]
    public bool restrict;

    [JsonProperty("races")]
    public string[] races;
}

[System.Serializable]
public class ItemClassRequirement
{
    [JsonProperty("restrict")]
    public bool restrict;

    [JsonProperty("classes")]
    public string[] classes;
}

[System.Serializable]
public class ItemDiscRequirement
{
    [JsonProperty("restrict")]
    public bool restrict;

    [JsonProperty("discs")]
    public string[] discs;
}

[System.Serializable]
public class ItemUserPowerAction
{
    [JsonProperty("power")]
    public string power;

    [JsonProperty("arguments")]
    public int[] arguments;
}

/// <summary>
/// RuneData.item_power_grant holds an array of these, each a power type string with an integer
/// value.
/// </summary>
[System.Serializable]
public class ItemUserPowerGrant
{
    [JsonProperty("power_type")]
    public string power_type;

    [JsonProperty("power_value")]
    public int power_value;
}

[System.Serializable]
public class ItemPowerAction
{
    [JsonProperty("power_type")]
    public string power_type;

    [JsonProperty("power_actions")]
    public PowerActions[] power_actions;
}

[System.Serializable]
public class PowerActions
{
    [JsonProperty("power_type")]
    public string power_type;

    [JsonProperty("power_arguments")]
    public float[] power_arguments;
}

[System.Serializable]
public class AttrAdj
{
    [JsonProperty("attr_type")]
    public string attr_type;

    /// <summary>
    /// Declared long, unlike the int values elsewhere, so values beyond the int range still parse.
    /// </summary>
    [JsonProperty("attr_value")]
    public long attr_value;
}

[System.Serializable]
public class SkillGrant
{
    [JsonProperty("skill_type")]
    public string skill_type;

    [JsonProperty("skill_value")]
    public int skill_value;
}

[System.Serializable]
public class SkillAdj
{
    [JsonProperty("skill_type")]
    public string skill_type;

    /// <summary>
    /// A jagged array: each inner JSON array becomes its own int[] of whatever length the file
    /// gives.
    /// </summary>
    [JsonProperty("skill_adjusts")]
    public int[][] skill_adjusts;
}
