/*
 * Defines the object built from each structure file in COBJECTS/ASSETSTRUCTURE or
 * COBJECTS/STRUCTURE, plus CombatAttackResists, which ItemData and StaticData also use.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Rendering;

[System.Serializable]
public class StructureData
{
    [JsonProperty("obj_name")]
    public string obj_name;

    [JsonProperty("obj_scale")]
    public float[] obj_scale;

    [JsonProperty("combat_attack_resist")]
    public CombatAttackResists combat_attack_resist;

    [JsonProperty("structure_levels")]
    public StructureLevel[] structure_levels;
}

/// <summary>
/// Holds one float per uppercase JSON key; a key missing from the file leaves its field at 0, so a
/// partial resist object still parses.
/// </summary>
[System.Serializable]
public class CombatAttackResists
{
    [JsonProperty("UNKNOWN")]
    public float UNKNOWN;

    [JsonProperty("SLASHING")]
    public float SLASHING;

    [JsonProperty("CRUSHING")]
    public float CRUSHING;

    [JsonProperty("PIERCING")]
    public float PIERCING;

    [JsonProperty("POISON")]
    public float POISON;

    [JsonProperty("LIGHTNING")]
    public float LIGHTNING;

    [JsonProperty("MAGIC")]
    public float MAGIC;

    [JsonProperty("FIRE")]
    public float FIRE;

    [JsonProperty("COLD")]
    public float COLD;

    [JsonProperty("MENTAL")]
    public float MENTAL;

    [JsonProperty("HOLY")]
    public float HOLY;

    [JsonProperty("SIEGE")]
    public float SIEGE;

    [JsonProperty("HEALING")]
    public float HEALING;

    [JsonProperty("BLEEDING")]
    public float BLEEDING;

    [JsonProperty("UNHOLY")]
    public float UNHOLY;

    [JsonProperty("ANTISIEGE")]
    public float ANTISIEGE;

}

/// <summary>
/// Each entry of structure_levels holds an integer number, a type string and an integer value; if
/// the array is absent, structure_levels stays null.
/// </summary>
[System.Serializable]
public class StructureLevel
{
    [JsonProperty("level_number")]
    public int level_number;

    [JsonProperty("level_type")]
    public string level_type;

    [JsonProperty("level_value")]
    public int level_value;
}
