/*
 * Defines the classes Json.NET fills from item, mesh and render JSON files; each field is bound by
 * JsonProperty to the key of the same name. ItemData nests requirement, offering and weapon
 * objects, and ItemWeapon holds arrays of damage ranges, skill requirements, power actions and
 * resource costs. MeshData and RenderData stand apart from ItemData: RenderData nests a template
 * that lists mesh sets, along with texture sets. A key missing from a file leaves its field at the
 * default: null for references and arrays, zero or false for values. The MeshData arrays are the
 * exception and start out empty.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// GameLoader deserializes this from each file under COBJECTS/ITEM and stores it in Items under the
/// file name's integer. The requirement types and ItemUserPowerAction are declared in RuneData.cs
/// and have the same shape there as here.
/// </summary>
[System.Serializable]
public class ItemData
{
    [JsonProperty("obj_name")]
    public string obj_name;

    [JsonProperty("obj_scale")]
    public float[] obj_scale;

    [JsonProperty("obj_render_object")]
    public int obj_render_object;

    [JsonProperty("combat_attack_resist")]
    public CombatAttackResists combat_attack_resist;

    [JsonProperty("combat_health_current")]
    public float combat_health_current;

    [JsonProperty("combat_health_full")]
    public float combat_health_full;

    [JsonProperty("item_type")]
    public string item_type;

    [JsonProperty("item_eq_slots_type")]
    public bool item_eq_slots_type;

    [JsonProperty("item_eq_slots_or")]
    public string[] item_eq_slots_or;

    [JsonProperty("item_eq_slots_and")]
    public string[] item_eq_slots_and;

    [JsonProperty("item_value")]
    public int item_value;

    [JsonProperty("item_wt")]
    public int item_wt;

    [JsonProperty("item_render_object_female")]
    public int item_render_object_female;

    [JsonProperty("item_skill_used")]
    public string item_skill_used;

    [JsonProperty("item_skill_mastery_used")]
    public string item_skill_mastery_used;

    [JsonProperty("item_parry_anim_id")]
    public int item_parry_anim_id;

    [JsonProperty("item_offering_info")]
    public ItemOfferingInfo[] item_offering_info;

    [JsonProperty("item_defense_rating")]
    public int item_defense_rating;

    [JsonProperty("item_race_req")]
    public ItemRaceRequirement item_race_req;

    [JsonProperty("item_class_req")]
    public ItemClassRequirement item_class_req;

    [JsonProperty("item_disc_req")]
    public ItemDiscRequirement item_disc_req;

    [JsonProperty("item_sex_req")]
    public string item_sex_req;

    [JsonProperty("item_weapon")]
    public ItemWeapon item_weapon;
}

[System.Serializable]
public class ItemOfferingInfo
{
    [JsonProperty("offering_type")]
    public string offering_type;

    [JsonProperty("offering_value")]
    public int offering_value;
}

/// <summary>
/// Held in ItemData.item_weapon, which stays null when an item's JSON has no item_weapon key.
/// </summary>
[System.Serializable]
public class ItemWeapon
{
    [JsonProperty("weapon_wepspeed")]
    public float weapon_wepspeed;

    [JsonProperty("weapon_max_range")]
    public float weapon_max_range;

    [JsonProperty("weapon_damage")]
    public WeaponDamage[] weapon_damage;

    [JsonProperty("item_primary_attr")]
    public string item_primary_attr;

    [JsonProperty("item_secondary_attr")]
    public string item_secondary_attr;

    [JsonProperty("item_skill_req")]
    public ItemSkillReq[] item_skill_req;

    [JsonProperty("item_user_power_action")]
    public ItemUserPowerAction[] item_user_power_action;

    [JsonProperty("item_resource_costs")]
    public ResourceCost[] item_resource_costs;

}

/// <summary>
/// Each entry pairs a damage_type string with an integer minimum and maximum.
/// </summary>
[System.Serializable]
public class WeaponDamage 
{
    [JsonProperty("damage_type")]
    public string damage_type;

    [JsonProperty("damage_min")]
    public int damage_min;

    [JsonProperty("damage_max")]
    public int damage_max;
}

[System.Serializable]
public class ItemSkillReq
{
    [JsonProperty("skill_type")]
    public string skill_type;

    [JsonProperty("skill_level")]
    public int skill_level;
}

[System.Serializable]
public class ResourceCost
{
    [JsonProperty("resource_type")]
    public string resource_type;

    [JsonProperty("resource_value")]
    public int resource_value;
}

/// <summary>
/// Filled from files under MESH and stored in GameLoader.Meshes.
/// </summary>
[System.Serializable]
public class MeshData
{
    [JsonProperty("mesh_name")]
    public string mesh_name;

    [JsonProperty("mesh_distance")]
    public float mesh_distance;

    [JsonProperty("mesh_start_point")]
    public float[] mesh_start_point;

    [JsonProperty("mesh_end_point")]
    public float[] mesh_end_point;

    [JsonProperty("mesh_ref_point")]
    public float[] mesh_ref_point;

    [JsonProperty("mesh_use_face_normals")]
    public bool mesh_use_face_normals;

    [JsonProperty("mesh_use_tangent_basis")]
    public bool mesh_use_tangent_basis;

    /// <summary>
    /// Starts empty, so an absent key leaves a zero-length array rather than null; the same holds
    /// for the three arrays below. The first three are jagged, with one inner array per JSON
    /// sub-array, while mesh_indices is a flat int list.
    /// </summary>
    [JsonProperty("mesh_vertices")]
    public float[][] mesh_vertices = new float[0][];

    [JsonProperty("mesh_normals")]
    public float[][] mesh_normals = new float[0][];

    [JsonProperty("mesh_uv")]
    public float[][] mesh_uv = new float[0][];

    [JsonProperty("mesh_indices")]
    public int[] mesh_indices = new int[0];
}

/// <summary>
/// Filled from files under RENDER and stored in GameLoader.Renders.
/// </summary>
[System.Serializable]
public class RenderData
{
    /// <summary>
    /// Reaches the mesh list through two levels: render_template, then template_mesh, then the
    /// mesh_set array.
    /// </summary>
    [JsonProperty("render_template")]
    public RenderTemplate render_template;

    [JsonProperty("render_loc")]
    public float[] render_loc;

    [JsonProperty("render_has_loc")]
    public int render_has_loc;

    [JsonProperty("render_has_texture_set")]
    public bool render_has_texture_set;

    [JsonProperty("render_texture_set")]
    public RenderTextureSet[] render_texture_set;

    [JsonProperty("render_collides")]
    public bool render_collides;

    [JsonProperty("render_calculate_bounding_box")]
    public bool render_calculate_bounding_box;

    [JsonProperty("render_nation_crest")]
    public bool render_nation_crest;

    [JsonProperty("render_guild_crest")]
    public bool render_guild_crest;

    [JsonProperty("render_bumped")]
    public bool render_bumped;

    [JsonProperty("render_vp_active")]
    public bool render_vp_active;

    [JsonProperty("render_has_light_effects")]
    public bool render_has_light_effects;

    [JsonProperty("render_children")]
    public int[] render_children;
}

[System.Serializable]
public class RenderTemplate
{
    [JsonProperty("template_mesh")]
    public TemplateMesh template_mesh;
}

[System.Serializable]
public class TemplateMesh
{
    [JsonProperty("mesh_set")]
    public MeshSet[] mesh_set;
}

[System.Serializable]
public class MeshSet
{
    [JsonProperty("polymesh_id")]
    public int polymesh_id;

    [JsonProperty("polymesh_decal")]
    public bool polymesh_decal;

    [JsonProperty("polymesh_double_sided")]
    public bool polymesh_double_sided;
}

/// <summary>
/// Each texture set pairs a type string with a nested TextureData object holding an integer id and
/// a string flag.
/// </summary>
[System.Serializable]
public class RenderTextureSet
{
    [JsonProperty("texture_type")]
    public string texture_type;

    [JsonProperty("texture_data")]
    public TextureData texture_data;
}

[System.Serializable]
public class TextureData
{
    [JsonProperty("texture_id")]
    public int texture_id;

    [JsonProperty("texture_transparent")]
    public string texture_transparent;
}
