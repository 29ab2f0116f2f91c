/*
 * Checks that the game's data files are read into tables and turned into scene objects. The code
 * covered is GameLoader filling its tables; StructureCache, SbAssembler and a dump assembler found
 * by reflection building structures, statics and items; ZoneCache and ZoneGenerator laying out
 * zones and terrain; AssetGenerator spawning a structure; and ScrollingUVs moving a texture. Most
 * tests start from the sample data under Assets/Resources, or from a temporary copy with files
 * written over it. They then run GameLoader or advance the engine by whole frames of 1/60 s, and
 * inspect names, positions, meshes and logged errors. Logged errors are caught only when
 * Harness.Logs subscribes before the code that logs them runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mirror;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void GameLoader_loads_every_category_with_progress_then_opens_scene_1()
    {
        Harness.NewEngine();
        // Scene 1 creates a Lobby object, which is how the loop below tells that the loader has
        // opened that scene.
        UnityEngine.SceneManagement.SceneManager.buildSettings[1] = () => new GameObject("Lobby");
        var loader = new GameObject("AssetData").AddComponent<GameLoader>();
        loader.progressBar = new GameObject("Bar", typeof(UnityEngine.UI.Slider)).GetComponent<UnityEngine.UI.Slider>();
        loader.progressText = new GameObject("Text", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        // The progress text is recorded after every frame so that each loading step can be checked
        // afterwards; the 100-frame limit ends the loop if the scene never opens.
        var shown = new List<string>();
        for (int i = 0; i < 100 && GameObject.Find("Lobby") == null; i++)
        {
            Harness.Frames(1);
            shown.Add(loader.progressText.text);
        }

        Assert.Equal("Human Male", loader.Runes[2001].obj_name);
        Assert.Equal("Sample Tower", loader.Structures[100].obj_name);
        Assert.Equal("Sample Rock", loader.Statics[200].obj_name);
        Assert.Equal("Sample Sword", loader.Items[300].obj_name);
        // There are two render files, 1000 and 1001, hence "Loading Render Files 2/2" below; each
        // other category reads 1/1.
        Assert.Equal(new[] { 1000, 1001 }, loader.Renders.Keys.OrderBy(k => k));
        Assert.Equal(4, loader.Meshes[500].mesh_vertices.Length);
        Assert.Equal("Sample Vale", loader.Zones[1].zone_name);
        foreach (var step in new[] { "Loading Runes 1/1", "Loading Structures 1/1", "Loading Statics 1/1", "Loading Items 1/1", "Loading Zones 1/1", "Loading Render Files 2/2" })
            Assert.Contains(step, shown);
        // Once scene 1 is open the bar has a maximum of 1 and is hidden, and the text stays on
        // "Cleaning Up...". Find returns the same AssetData object, so the loader outlives the
        // scene change.
        Assert.Equal(1, loader.progressBar.maxValue);
        Assert.False(loader.progressBar.gameObject.activeSelf);
        Assert.Equal("Cleaning Up...", loader.progressText.text);
        Assert.NotNull(GameObject.Find("Lobby"));
        Assert.Same(loader.gameObject, GameObject.Find("AssetData"));
    }

    [Fact]
    public void GameLoader_skips_a_file_that_does_not_parse_and_keeps_the_asset_structure_on_a_shared_id()
    {
        // Subscribing before the load is what lets the loader's errors land in this list.
        var errors = Harness.Logs(LogType.Error);
        // Item 301 gets text that is not JSON, and an asset structure is given id 100, the same id
        // as the sample structure.
        var loader = Harness.LoadData(Harness.DataWith(new Dictionary<string, string>
        {
            ["COBJECTS/ITEM/301.json"] = "{ not json",
            ["COBJECTS/ASSETSTRUCTURE/100.json"] = "{\"obj_name\": \"Asset Tower\", \"structure_levels\": []}",
        }));
        // The unreadable item is logged and skipped, which leaves only item 300. For id 100 the
        // asset structure's name is the one kept, and an error naming structure 100 is still
        // logged.
        Assert.Equal(new[] { 300 }, loader.Items.Keys);
        Assert.Contains(errors, e => e.StartsWith("Error reading item 301"));
        Assert.Equal("Asset Tower", loader.Structures[100].obj_name);
        Assert.Contains(errors, e => e.StartsWith("Error reading structure 100"));
    }

    [Fact]
    public void StructureCache_builds_structures_and_statics_from_the_loaded_tables()
    {
        Harness.LoadData();
        var tower = StructureCache.CreateStructure("100");
        Assert.Equal("Sample Tower", tower.name);
        var level = tower.transform.GetChild(0);
        Assert.Equal(1, tower.transform.childCount);
        Assert.Equal("1000", level.name);
        Mesh mesh = level.GetComponent<MeshFilter>().mesh;
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(new[] { 0, 2, 1, 0, 3, 2 }, mesh.triangles);
        // Assert.Same means the collider holds the very Mesh object the filter has.
        Assert.Same(mesh, level.GetComponent<MeshCollider>().sharedMesh);
        Material material = level.GetComponent<MeshRenderer>().materials[0];
        Assert.Equal("Mobile/Diffuse", material.shader.name);
        Assert.Equal(4, material.mainTexture.width);
        // Level 1000 sits at (1, 0, 2) and its child render 1001 at (1, 2, 2), two units above it.
        // The child uses a leaf shader and a non-convex collider.
        Assert.Equal(new Vector3(1, 0, 2), level.position);
        var child = level.GetChild(0);
        Assert.Equal("1001", child.name);
        Assert.Equal("Nature/Tree Creator Leaves", child.GetComponent<MeshRenderer>().materials[0].shader.name);
        Assert.Equal(new Vector3(1, 2, 2), child.position);
        Assert.False(child.GetComponent<MeshCollider>().convex);
        // The first LOD holds two renderers, with a size of 400.
        var lod = tower.GetComponent<LODGroup>();
        Assert.Equal(2, lod.GetLODs()[0].renderers.Length);
        Assert.Equal(400f, lod.size);

        // The static is laid out like the tower's level: at (1, 0, 2), with child 1001 two units
        // higher.
        var rock = StructureCache.CreateStatic("200");
        Assert.Equal("Sample Rock", rock.name);
        Assert.Equal(new Vector3(1, 0, 2), rock.transform.position);
        Assert.Equal("1001", rock.transform.GetChild(0).name);
        Assert.Equal(new Vector3(1, 2, 2), rock.transform.GetChild(0).position);
    }

    [Fact]
    public void A_level_without_texture_set_is_dropped_and_a_render_whose_mesh_is_missing_is_built_empty()
    {
        // A render with mesh 500, no texture set and no children.
        string noTexture = "{\"render_template\": {\"template_has_mesh\": true, \"template_mesh\": {\"mesh_set\": [{\"polymesh_id\": 500}]}}, \"render_scale\": [1,1,1], \"render_has_loc\": 0, \"render_loc\": [0,0,0], \"render_children\": [], \"render_has_texture_set\": false, \"render_collides\": false}";
        string root = Harness.DataWith(new Dictionary<string, string>
        {
            ["RENDER/1002.json"] = noTexture,
            ["RENDER/1003.json"] = noTexture.Replace("500", "501").Replace("[]", "[1001, 1099]").Replace("false,", "true, \"render_texture_set\": [{\"texture_data\": {\"texture_id\": 10, \"texture_transparent\": \"NONE\"}}],"),
            ["COBJECTS/STRUCTURE/101.json"] = "{\"obj_name\": \"Ruin\", \"obj_scale\": [1,1,1], \"obj_render_object\": 1000, \"obj_icon\": 0, \"structure_levels\": [{\"level_value\": 1002}, {\"level_value\": 1000}, {\"level_value\": 1003}]}",
            ["COBJECTS/STATIC/201.json"] = "{\"obj_name\": \"Bare Rock\", \"obj_scale\": [1,1,1], \"obj_render_object\": 1003, \"obj_icon\": 0, \"static_collision_detect\": true}",
        });
        Harness.LoadData(root);
        // Points the dump assembler at the same temporary copy the loader read.
        Dump.GetField("ARCANE_DUMP").SetValue(null, root + "/");
        // All three builders must give the same Ruin: the texture-less level 1002 is left out,
        // 1000 and 1003 stay in order, and no object named 1002 remains anywhere in the scene.
        var structures = new[] { StructureCache.CreateStructure("101"), SbAssembler.CreateStructure("101"), (GameObject)DumpCall("CreateStructure", "101") };
        Harness.Frames(1);
        foreach (var ruin in structures)
            Assert.Equal(new[] { "1000", "1003" }, Enumerable.Range(0, ruin.transform.childCount).Select(i => ruin.transform.GetChild(i).name));
        Assert.Null(GameObject.Find("1002"));

        // Render 1003 points at mesh 501, which the data lacks, so each builder gives a mesh with
        // no vertices but still adds child 1001 as the first child.
        foreach (var rock in new[] { StructureCache.CreateStatic("201"), SbAssembler.CreateStatic("201"), (GameObject)DumpCall("CreateStatic", "201") })
        {
            Assert.Empty(rock.GetComponent<MeshFilter>().mesh.vertices);
            Assert.Equal("1001", rock.transform.GetChild(0).name);
        }
    }

    /// <summary>
    /// The single type in the game's assembly that has a public field named ARCANE_DUMP; Single
    /// throws if there is none or more than one.
    /// </summary>
    static readonly Type Dump = typeof(SbAssembler).Assembly.GetTypes().Single(t => t.GetField("ARCANE_DUMP") != null);

    /// <summary>
    /// Calls a public static method of that type with one string id. Invoke with a null target
    /// works only for static methods.
    /// </summary>
    static object DumpCall(string method, string id) => Dump.GetMethod(method).Invoke(null, new object[] { id });

    [Fact]
    public void ZoneCache_places_each_prop_of_the_zone()
    {
        var errors = Harness.Logs(LogType.Error);
        Harness.LoadData();
        var cache = new GameObject("ZoneCache").AddComponent<ZoneCache>();
        var zone = cache.CreateZone(1);
        Assert.Equal("Sample Vale", zone.name);
        var tower = GameObject.Find("Sample Tower");
        Assert.Equal(new Vector3(5, 0, 5), tower.transform.position);
        Assert.Equal(90f, tower.transform.eulerAngles.y, 3);
        // The props move with the zone's root.
        zone.transform.position = new Vector3(1, 0, 0);
        // Moving the root by (1, 0, 0) carries the tower from (5, 0, 5) to (6, 0, 5).
        Assert.Equal(new Vector3(6, 0, 5), tower.transform.position);

        Assert.Null(cache.CreateZone(99));
        Assert.Contains("No zoneFile Found", errors);
    }

    [Fact]
    public void ZoneGenerator_builds_the_terrain_and_scatters_its_objects()
    {
        Harness.LoadData();
        NetworkServer.Listen(1);
        new GameObject("NetworkManager").AddComponent<NetworkManager>().StartClient();
        var zone = new GameObject("Zone").AddComponent<ZoneGenerator>();
        // loadID and the position are set before the frame runs, and the generator builds zone 1
        // on that frame.
        zone.loadID = 1;
        zone.transform.position = new Vector3(100, 0, 0);
        Harness.Frames(1);

        var terrain = zone.GetComponentInChildren<Terrain>();
        Assert.Equal("Sample Vale Terrain", terrain.name);
        // The 64 by 64 terrain is centred on the zone's (100, 0, 0), so its corner is at 100 - 32
        // = 68 in x and 0 - 32 = -32 in z.
        Assert.Equal(new Vector3(68, 0, -32), terrain.transform.position);
        Assert.Equal(new Vector3(64, 20, 64), terrain.terrainData.size);
        Assert.Equal(513, terrain.terrainData.heightmapResolution);
        Assert.Equal(new Vector2(8, 8), terrain.terrainData.terrainLayers[0].tileSize);
        // Every alphamap weight across the whole 512 by 512 map is 1.
        Assert.All(terrain.terrainData.GetAlphamaps(0, 0, 512, 512).Cast<float>(), w => Assert.Equal(1f, w));
        var rocks = zone.GetComponentsInChildren<MeshRenderer>().Select(r => r.gameObject).Where(g => g.name == "Sample Rock").ToList();
        Assert.Equal(2, rocks.Count);
        // Both rocks lie within the terrain's x span, from 68 to 68 + 64 = 132, and on the ground
        // at y 0.
        Assert.All(rocks, r => Assert.InRange(r.transform.position.x, 68, 132));
        Assert.All(rocks, r => Assert.Equal(0f, r.transform.position.y));

        // Subscribed only now, so only errors from the missing zone are gathered.
        var errors = Harness.Logs(LogType.Error);
        new GameObject("Missing").AddComponent<ZoneGenerator>().loadID = 99;
        Harness.Frames(1);
        Assert.Contains("Zone file not found in Resources/CZONE/99.json", errors);
    }

    [Fact]
    public void Splat_weights_follow_the_height_bands_and_sum_to_one()
    {
        // Three one-pixel grey images serve as height maps, with values of 191, 0 and 77 out of
        // 255.
        Harness.NewEngine(Harness.DataWith(new Dictionary<string, string>
        {
            ["TEXTURE/50.tga"] = Harness.GreyImage(191),
            ["TEXTURE/51.tga"] = Harness.GreyImage(0),
            ["TEXTURE/52.tga"] = Harness.GreyImage(77),
        }));
        // Two texture layers: the first layer's texture id can be changed per call, and the second
        // always uses texture 10.
        ZoneData Zone(int image, int firstTexture = 10) => new ZoneData
        {
            zone_name = "Bands", zone_has_terrain_gen = true,
            zone_terrain_gen = new ZoneTerrainGen { terrain_x_size = 10, terrain_z_size = 10, terrain_max_y = 10, terrain_image = image },
            zone_textures = new List<List<double>> { new List<double> { firstTexture, 0.5, 1, 1, 1, 0.5 }, new List<double> { 10, 0, 1, 1, 1, 1 } },
        };
        float[,,] mixed = ZoneGenerator.GenerateTerrainFromZone(Zone(50), 33).GetComponent<Terrain>().terrainData.GetAlphamaps(0, 0, 512, 512);
        // Height h = 191/255 ≈ 0.749 gives a = (0.749 - 0.5) / 0.5 * 0.5 ≈ 0.249 for the first
        // layer and b = 0.749 for the second. Dividing each by their sum of 0.998 gives about 0.25
        // and 0.75.
        float h = 191 / 255f, a = (h - 0.5f) / 0.5f * 0.5f, b = h;
        Assert.Equal(a / (a + b), mixed[7, 300, 0], 3);
        Assert.Equal(b / (a + b), mixed[7, 300, 1], 3);

        // A black map gives both layers weight 0, and they stay 0 rather than being divided by a
        // zero sum, which would give NaN and fail the check.
        float[,,] low = ZoneGenerator.GenerateTerrainFromZone(Zone(51), 33).GetComponent<Terrain>().terrainData.GetAlphamaps(0, 0, 512, 512);
        Assert.Equal(0f, low[7, 300, 0]);
        Assert.Equal(0f, low[7, 300, 1]);

        // A layer whose texture is missing is skipped; the next keeps its own band.
        float[,,] skipped = ZoneGenerator.GenerateTerrainFromZone(Zone(52, firstTexture: 99), 33).GetComponent<Terrain>().terrainData.GetAlphamaps(0, 0, 512, 512);
        // With texture 99 absent only one layer is left, and at height 77/255 ≈ 0.302 it takes the
        // full weight of 1.
        Assert.Equal(1, skipped.GetLength(2));
        Assert.Equal(1f, skipped[7, 300, 0]);
    }

    [Fact]
    public void AssetGenerator_spawns_its_structure_under_itself()
    {
        Harness.NewEngine();
        var spawn = new GameObject("Spawn").AddComponent<AssetGenerator>();
        spawn.structureID = 100;
        spawn.transform.position = new Vector3(3, 0, 4);
        spawn.transform.rotation = Quaternion.Euler(0, 90, 0);
        var empty = new GameObject("Empty").AddComponent<AssetGenerator>();
        Harness.Frames(1);

        // The tower becomes a child of the spawner, at the spawner's position and turned 90
        // degrees with it.
        var tower = spawn.transform.GetChild(0);
        Assert.Equal("Sample Tower", tower.name);
        Assert.Equal(new Vector3(3, 0, 4), tower.position);
        Assert.Equal(90f, tower.eulerAngles.y, 3);
        Assert.Equal(new Vector3(0.25f, 0.25f, 0.35f), tower.localScale);
        Assert.Equal("1000", tower.GetChild(0).name);
        // The second spawner, whose structureID was never set, spawns nothing.
        Assert.Equal(0, empty.transform.childCount);
    }

    [Fact]
    public void SbAssembler_builds_statics_and_items_and_reads_runes_from_resources()
    {
        Harness.NewEngine();
        AssertAssembled(id => SbAssembler.CreateStatic(id), id => SbAssembler.CreateItem(id), id => SbAssembler.GetRuneJson(id));
    }

    [Fact]
    public void The_dump_assembler_does_the_same_from_the_ARCANE_DUMP_folder()
    {
        // Resources read from a fresh copy of the sample data, while ARCANE_DUMP points the dump
        // assembler at the sample folder itself.
        Harness.NewEngine(Harness.DataWith(new Dictionary<string, string>()));
        Dump.GetField("ARCANE_DUMP").SetValue(null, Harness.Data + "/");
        AssertAssembled(id => (GameObject)DumpCall("CreateStatic", id), id => (GameObject)DumpCall("CreateItem", id), id => DumpCall("GetRuneJson", id));

        var tower = (GameObject)DumpCall("CreateStructure", "100");
        // In the dump assembler's tower, render 1001 sits under the first level, and that level
        // has a convex collider.
        Assert.Equal("1001", tower.transform.GetChild(0).GetChild(0).name);
        Assert.True(tower.transform.GetChild(0).GetComponent<MeshCollider>().convex);
        Assert.Null(DumpCall("CreateStructure", "999"));
    }

    /// <summary>
    /// Checks shared by both assemblers. Static 200 must sit at (1, 0, 2) with its child two units
    /// up and a mesh of 6 triangle indices, that is two triangles. Item 300 must carry its name,
    /// and the unknown id 999 must give null for both kinds.
    /// </summary>
    static void AssertAssembled(Func<string, GameObject> createStatic, Func<string, GameObject> createItem, Func<string, object> getRune)
    {
        var rock = createStatic("200");
        Assert.Equal("Sample Rock", rock.name);
        Assert.Equal(new Vector3(1, 0, 2), rock.transform.position);
        Assert.Equal(new Vector3(1, 2, 2), rock.transform.GetChild(0).position);
        Assert.Equal(6, rock.GetComponent<MeshFilter>().mesh.triangles.Length);
        Assert.Equal("Sample Sword", createItem("300").name);
        Assert.Null(createStatic("999"));
        Assert.Null(createItem("999"));

        // Rune fields are read through dynamic, so either reader's result type works. An unknown
        // rune gives an object whose obj_name is null rather than null itself; a null result would
        // make the member access throw.
        dynamic rune = getRune("2001");
        Assert.Equal("Human Male", (string)rune.obj_name);
        Assert.Equal(1, (int)rune.rune_skeleton);
        Assert.Equal(new List<int> { 1000 }, (List<int>)rune.rune_body_parts);
        Assert.Equal(new List<int> { 1001 }, (List<int>)rune.rune_hair);
        dynamic missing = getRune("999");
        Assert.Null((string)missing.obj_name);
    }

    [Fact]
    public void ScrollingUVs_keeps_scrolling_while_the_renderer_is_disabled()
    {
        Harness.NewEngine();
        var plane = new GameObject("Water", typeof(MeshRenderer));
        var renderer = plane.GetComponent<MeshRenderer>();
        renderer.materials = new[] { new Material(Shader.Find("Standard")) };
        var scroll = plane.AddComponent<ScrollingUVs>();
        scroll.uvAnimationRate = new Vector2(1f, 0.5f);
        // Three frames of 1/60 s at an x rate of 1 give an offset of 3/60 = 0.05.
        Harness.Frames(3);
        Assert.Equal(0.05f, renderer.materials[0].GetTextureOffset("_MainTex").x, 4);
        renderer.enabled = false;
        Harness.Frames(3);
        Assert.Equal(0.05f, renderer.materials[0].GetTextureOffset("_MainTex").x, 4);
        renderer.enabled = true;
        // One enabled frame shows the offset for all 7 frames: 7/60 in x and 0.5 * 7/60 = 3.5/60
        // in y. So the scroll kept counting while the renderer was disabled, though the material
        // was not updated.
        Harness.Frames(1);
        Assert.Equal(7f / 60f, renderer.materials[0].GetTextureOffset("_MainTex").x, 4);
        Assert.Equal(3.5f / 60f, renderer.materials[0].GetTextureOffset("_MainTex").y, 4);
    }
}
