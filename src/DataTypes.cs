/*
 * Declares the plain records that a zone's JSON is read into with Json.NET: ZoneData is the root,
 * and each JSON key maps to the field of the same name through its JsonProperty attribute. Nesting
 * follows the JSON: ZoneData holds single biom, water and terrain-generation records, plus arrays
 * of terrain-object, mobile and prop entries, and both entry kinds wrap a typed data record. The
 * types have no behaviour and no checks. ZoneCache walks zone_prop_info down to PropBasicZone to
 * place props, and reaches StructureCache through the template id found there.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Root record per zone. A key absent from the JSON leaves its field at the type default: null for
/// strings, arrays and nested records, and zero or false for the rest. By default Json.NET also
/// ignores JSON keys that have no matching field.
/// </summary>
[System.Serializable]
public class ZoneData
{
    /// <summary>
    /// Each JsonProperty names its key explicitly, so renaming a field keeps the JSON key it reads.
    /// Changing an attribute string instead leaves that field at its default.
    /// </summary>
    [JsonProperty("zone_type")] public string zone_type;
    [JsonProperty("zone_name")] public string zone_name;
    [JsonProperty("zone_custom_texture")] public int zone_custom_texture;
    [JsonProperty("zone_width_threshold")] public int zone_width_threshold;
    [JsonProperty("zone_material_threshold")] public int zone_material_threshold;
    [JsonProperty("zone_max_width_index")] public int zone_max_width_index;
    [JsonProperty("zone_max_material_index")] public int zone_max_material_index;
    [JsonProperty("zone_custom_texture_wrap")] public bool zone_custom_texture_wrap;
    [JsonProperty("zone_peace_zone")] public bool zone_peace_zone;
    [JsonProperty("zone_guild_zone")] public bool zone_guild_zone;
    [JsonProperty("zone_minor_radius")] public float zone_minor_radius;
    [JsonProperty("zone_major_radius")] public float zone_major_radius;
    [JsonProperty("zone_min_blend")] public float zone_min_blend;
    [JsonProperty("zone_max_blend")] public float zone_max_blend;
    [JsonProperty("zone_influence")] public float zone_influence;
    [JsonProperty("zone_unknown1")] public float zone_unknown1;
    [JsonProperty("zone_y_offset")] public float zone_y_offset;
    [JsonProperty("zone_global_height")] public float zone_global_height;
    [JsonProperty("zone_transition_height")] public float zone_transition_height;
    [JsonProperty("zone_upper_transition_height")] public float zone_upper_transition_height;
    [JsonProperty("zone_tile_cord_type")] public string zone_tile_cord_type;
    [JsonProperty("zone_tile_pattern_prob")] public float zone_tile_pattern_prob;
    [JsonProperty("zone_pattern_type")] public string zone_pattern_type;
    [JsonProperty("zone_sea_level_index")] public int zone_sea_level_index;
    [JsonProperty("zone_sea_level")] public float zone_sea_level;
    [JsonProperty("zone_sea_level_type")] public string zone_sea_level_type;
    [JsonProperty("zone_grad")] public float zone_grad;
    [JsonProperty("zone_tile_set")] public int zone_tile_set;
    [JsonProperty("zone_song")] public int zone_song;
    /// <summary>
    /// The is/has flags and the records beside them are separate keys, and deserialization does not
    /// tie them together, so a flag can be true while its record is null, or the reverse.
    /// </summary>
    [JsonProperty("zone_is_biom")] public bool zone_is_biom;
    [JsonProperty("zone_biom")] public ZoneBiom zone_biom;
    /// <summary>
    /// Arrays typed object[] keep their elements untyped: Json.NET fills them with its generic
    /// values (JObject, JArray or plain primitives), which callers must inspect themselves.
    /// </summary>
    [JsonProperty("zone_weather_events")] public object[] zone_weather_events;
    [JsonProperty("zone_has_water")] public bool zone_has_water;
    [JsonProperty("zone_water")] public ZoneWater zone_water;
    [JsonProperty("zone_has_terrain_gen")] public bool zone_has_terrain_gen;
    [JsonProperty("zone_terrain_gen")] public ZoneTerrainGen zone_terrain_gen;
    [JsonProperty("zone_patterns")] public object[] zone_patterns;
    [JsonProperty("zone_alts")] public object[] zone_alts;
    /// <summary>
    /// Each array holds one entry per JSON array element, in order; an empty JSON array gives a
    /// zero-length array, not null.
    /// </summary>
    [JsonProperty("zone_terrain_objects")] public ZoneTerrainObject[] zone_terrain_objects;
    [JsonProperty("zone_mobile_info")] public ZoneMobileInfo[] zone_mobile_info;
    [JsonProperty("zone_sound_info")] public object[] zone_sound_info;
    [JsonProperty("zone_dungeon_info")] public object[] zone_dungeon_info;
    /// <summary>
    /// CreateZone builds and places one child object per entry, in array order.
    /// </summary>
    [JsonProperty("zone_prop_info")] public ZonePropInfo[] zone_prop_info;
    [JsonProperty("zone_architecture")] public string[] zone_architecture;
    [JsonProperty("zone_events")] public object[] zone_events;
    [JsonProperty("zone_point_sets")] public object[] zone_point_sets;
    [JsonProperty("zone_has_layers")] public bool zone_has_layers;
    /// <summary>
    /// A list of lists of doubles, unlike the float fields elsewhere; nothing fixes the inner
    /// lengths, so rows can differ in size.
    /// </summary>
    [JsonProperty("zone_textures")] public List<List<double>> zone_textures;
}

[System.Serializable]
public class ZoneBiom
{
    [JsonProperty("biom_sky_state_id")] public int biom_sky_state_id;
    [JsonProperty("biom_environment_state_id")] public string biom_environment_state_id;
    [JsonProperty("biom_weather_state_id")] public string biom_weather_state_id;
}

[System.Serializable]
public class ZoneWater
{
    [JsonProperty("water_texture")] public int water_texture;
    /// <summary>
    /// float[] fields such as this one and water_color take a JSON array of any length; nothing
    /// here requires a fixed count.
    /// </summary>
    [JsonProperty("water_unknown1")] public float[] water_unknown1;
    [JsonProperty("water_x_wave_length")] public float water_x_wave_length;
    [JsonProperty("water_z_wave_length")] public float water_z_wave_length;
    [JsonProperty("water_x_speed")] public float water_x_speed;
    [JsonProperty("water_z_speed")] public float water_z_speed;
    [JsonProperty("water_unknown2")] public float water_unknown2;
    [JsonProperty("water_amplitude")] public float water_amplitude;
    [JsonProperty("water_vertex_density")] public float water_vertex_density;
    [JsonProperty("water_texture_density")] public float water_texture_density;
    [JsonProperty("water_color")] public float[] water_color;
    [JsonProperty("water_reflectivity")] public float water_reflectivity;
    [JsonProperty("water_eye_factor")] public float water_eye_factor;
}

[System.Serializable]
public class ZoneTerrainGen
{
    [JsonProperty("terrain_type")] public string terrain_type;
    [JsonProperty("terrain_max_x")] public float terrain_max_x;
    [JsonProperty("terrain_max_z")] public float terrain_max_z;
    [JsonProperty("terrain_x_size")] public float terrain_x_size;
    [JsonProperty("terrain_z_size")] public float terrain_z_size;
    [JsonProperty("terrain_min_y")] public float terrain_min_y;
    [JsonProperty("terrain_max_y")] public float terrain_max_y;
    [JsonProperty("terrain_image")] public int terrain_image;
}

/// <summary>
/// The paired min/max fields (altitude, slope, image y) are read as given; deserialization checks
/// neither their order nor their ranges.
/// </summary>
[System.Serializable]
public class ZoneTerrainObject
{
    [JsonProperty("terrain_object_id")] public int terrain_object_id;
    [JsonProperty("terrain_object_h")] public float terrain_object_h;
    [JsonProperty("terrain_object_lacunarity")] public float terrain_object_lacunarity;
    [JsonProperty("terrain_object_octaves")] public int terrain_object_octaves;
    [JsonProperty("terrain_object_offset")] public float terrain_object_offset;
    [JsonProperty("terrain_object_gain")] public float terrain_object_gain;
    [JsonProperty("terrain_object_min_alt")] public float terrain_object_min_alt;
    [JsonProperty("terrain_object_max_alt")] public float terrain_object_max_alt;
    [JsonProperty("terrain_object_min_slope")] public float terrain_object_min_slope;
    [JsonProperty("terrain_object_max_slope")] public float terrain_object_max_slope;
    [JsonProperty("terrain_object_max_pop")] public int terrain_object_max_pop;
    [JsonProperty("terrain_object_is_fractal_pop")] public bool terrain_object_is_fractal_pop;
    [JsonProperty("terrain_object_unknown1")] public int terrain_object_unknown1;
    [JsonProperty("terrain_object_y_offset")] public float terrain_object_y_offset;
    [JsonProperty("terrain_object_pop_image_id")] public int terrain_object_pop_image_id;
    [JsonProperty("terrain_object_image_min_y")] public float terrain_object_image_min_y;
    [JsonProperty("terrain_object_image_max_y")] public float terrain_object_image_max_y;
}

/// <summary>
/// mobile_type sits beside a fixed MobileData shape, so the type string does not change which
/// fields are read.
/// </summary>
[System.Serializable]
public class ZoneMobileInfo
{
    [JsonProperty("mobile_type")] public string mobile_type;
    [JsonProperty("mobile_data")] public MobileData mobile_data;
}

[System.Serializable]
public class MobileData
{
    [JsonProperty("mobile_base_zone")] public MobileBaseZone mobile_base_zone;
    [JsonProperty("mobile_rune_stone_ids")] public int[] mobile_rune_stone_ids;
}

[System.Serializable]
public class MobileBaseZone
{
    [JsonProperty("basic_zone_spawn_location")] public float[] basic_zone_spawn_location;
    [JsonProperty("basic_zone_name_override")] public string basic_zone_name_override;
    [JsonProperty("basic_zone_time_to_respawn")] public float basic_zone_time_to_respawn;
    [JsonProperty("basic_zone_spawn_radius")] public float basic_zone_spawn_radius;
}

[System.Serializable]
public class ZonePropInfo
{
    /// <summary>
    /// CreateZone ignores prop_type and reads prop_data.prop_basic_zone for every entry.
    /// </summary>
    [JsonProperty("prop_type")] public string prop_type;
    [JsonProperty("prop_data")] public PropData prop_data;
}

[System.Serializable]
public class PropData
{
    [JsonProperty("prop_basic_zone")] public PropBasicZone prop_basic_zone;
}

[System.Serializable]
public class PropBasicZone
{
    /// <summary>
    /// CreateZone reads entries 0, 1 and 2 as the x, y and z of an offset from the zone root, so at
    /// least three values are needed.
    /// </summary>
    [JsonProperty("basic_zone_spawn_location")] public float[] basic_zone_spawn_location;
    /// <summary>
    /// Looked up first in GameLoader.Structures, then in Statics, and passed to StructureCache as a
    /// decimal string.
    /// </summary>
    [JsonProperty("basic_zone_template_id")] public int basic_zone_template_id;
    /// <summary>
    /// Used by Quaternion.Euler as a Y angle in degrees; no X or Z rotation is stored.
    /// </summary>
    [JsonProperty("basic_zone_y_rot")] public float basic_zone_y_rot;
}
