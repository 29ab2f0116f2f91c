/*
 * Defines the object Json.NET builds from each COBJECTS/STATIC file: name, scale, an
 * obj_render_object integer and resistances.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Rendering;

[System.Serializable]
public class StaticData
{
    [JsonProperty("obj_name")]
    public string obj_name;

    [JsonProperty("obj_scale")]
    public float[] obj_scale;

    [JsonProperty("obj_render_object")]
    public int obj_render_object;

    [JsonProperty("combat_attack_resist")]
    public CombatAttackResists combat_attack_resist;
}
