using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Builds a zone's terrain and scatters its objects under this transform, only when a Mirror client
/// is active.
/// </summary>
public class ZoneGenerator : MonoBehaviour
{
    public int loadID;

    private void Start()
    {
        if(Mirror.NetworkClient.active)LoadZone(loadID);
    }

    private ZoneData zoneData;

    private void LoadZone(int id)
    {
        // Load the resource from the Resources folder
        TextAsset jsonFile = Resources.Load<TextAsset>($"CZONE/{id}");

        if (jsonFile != null)
        {
            // Deserialize the JSON into the ZoneData object
            zoneData = JsonConvert.DeserializeObject<ZoneData>(jsonFile.text);
            
            if (zoneData == null)
            {
                Debug.LogError($"Failed to deserialize ZoneData from {id}");
                return;
            }
            Debug.Log($"zone_textures count: {zoneData.zone_textures?.Count}");
            GameObject terrain = GenerateTerrainFromZone(zoneData);
            if (terrain != null)
            {
                // The terrain's origin is its corner, so shifting back by the two radii centres
                // the terrain on this object; objects are later scattered within the same radii
                // around it.
                terrain.transform.position = transform.position - new Vector3(zoneData.zone_minor_radius,0,zoneData.zone_major_radius);
                terrain.name = zoneData.zone_name + " Terrain";
                terrain.transform.parent = transform;
            }
        }
        else
        {
            Debug.LogError($"Zone file not found in Resources/CZONE/{id}.json");
        }

        // This runs even when the zone file was missing, so zoneData may be null here and the
        // exception is logged below as a population failure.
        try
        {
            GenerateTerrainObjects(zoneData, transform);
        }
        catch (Exception e)
        {
            Debug.LogError($"Failed To Populate Assets for Zone: {id}.json: {e.Message}");
        }
    }

    /// <summary>
    /// Places terrain_object_max_pop copies of each terrain object at random points in the zone,
    /// dropped onto the ground height. Requires a "AssetData" object with a GameLoader and a
    /// Terrain under parent.
    /// </summary>
    public static void GenerateTerrainObjects(ZoneData zoneData, Transform parent)
    {
        foreach (var asset in zoneData.zone_terrain_objects)
        {
            for (int i = 0; i < asset.terrain_object_max_pop; i++)
            {
                // Looked up on every copy; if the loader is absent the whole method stops, not
                // just this asset.
                var ld = GameObject.Find("AssetData")?.GetComponent<GameLoader>();
                if (ld == null)
                {
                    Debug.Log("NO LOADER FOUND");
                    return;
                }

                GameObject objectReference = null;
                // Statics are checked before Structures, so an id present in both is always
                // created as a static.
                if (ld.Statics.ContainsKey(asset.terrain_object_id))
                {
                    objectReference = StructureCache.CreateStatic(asset.terrain_object_id.ToString());
                }
                else if (ld.Structures.ContainsKey(asset.terrain_object_id))
                {
                    objectReference = StructureCache.CreateStructure(asset.terrain_object_id.ToString());
                }
                else
                {
                    Debug.Log("NO STATIC OF STRUCTURE FOUND FOR: " + asset.terrain_object_id);
                }

                if (objectReference != null)
                {
                    objectReference.transform.parent = parent;
                    // X spans plus or minus the minor radius and Z plus or minus the major radius,
                    // matching the offset used to centre the terrain.
                    float randomX = UnityEngine.Random.Range(zoneData.zone_minor_radius * -1, zoneData.zone_minor_radius);
                    float randomZ = UnityEngine.Random.Range(zoneData.zone_major_radius * -1, zoneData.zone_major_radius);
                    Vector3 randomLocInZone = new Vector3(randomX,0,randomZ);

                    // SampleHeight returns height relative to the terrain's own position, so the
                    // terrain's Y is assumed to equal the parent's.
                    float groundY = parent.GetComponentInChildren<Terrain>().SampleHeight(parent.position + randomLocInZone);
                    randomLocInZone.y = groundY;
                    objectReference.transform.position = parent.position + randomLocInZone;
                }
            }
        }
    }

    
    /// <summary>
    /// Builds a Terrain from the zone's heightmap image and blends its texture layers by height.
    /// Returns null when the zone has no terrain data, and a flat terrain when the heightmap image
    /// is missing.
    /// </summary>
    public static GameObject GenerateTerrainFromZone(ZoneData zoneData, int heightmapResolution = 513)
    {
        if (!zoneData.zone_has_terrain_gen)
        {
            Debug.LogError("Zone has no terrain generation data.");
            return null;
        }
        Debug.Log($"zone_textures count: {zoneData.zone_textures?.Count}");

        // Access the terrain generation data
        var terrainGen = zoneData.zone_terrain_gen;

        // Create a new terrain GameObject
        GameObject terrainObject = new GameObject(zoneData.zone_name + "_Terrain");

        // Add Terrain and TerrainData components
        Terrain terrain = terrainObject.AddComponent<Terrain>();
        TerrainCollider collider = terrainObject.AddComponent<TerrainCollider>();
        TerrainData terrainData = new TerrainData();
        terrain.terrainData = terrainData;
        collider.terrainData = terrainData;

        // Set terrain data properties
        terrainData.heightmapResolution = heightmapResolution;
        // Height span is max minus min, so a grayscale of 1 maps to the full span above the
        // terrain base.
        terrainData.size = new Vector3(terrainGen.terrain_x_size, terrainGen.terrain_max_y - terrainGen.terrain_min_y, terrainGen.terrain_z_size);

        // Load the heightmap texture
        Texture2D heightmap = Resources.Load<Texture2D>($"TEXTURE/{terrainGen.terrain_image}");
        if (heightmap == null)
        {
            Debug.LogError($"Heightmap not found in Resources/TEXTURE/{terrainGen.terrain_image}");
            return terrainObject;
        }

        // Convert heightmap texture into terrain heightmap values
        float[,] heights = new float[heightmapResolution, heightmapResolution];
       // Use bilinear sampling for smoother mapping
       for (int y = 0; y < heightmapResolution; y++)
       {
           // Dividing by resolution minus one makes the last sample land on u = 1, so for 513
           // samples x = 512 reads the image's far edge.
           for (int x = 0; x < heightmapResolution; x++)
           {
               // Explicitly scale the UV coordinates to exactly match the terrain size
               float u = (float)x / (heightmapResolution - 1);
               float v = (float)y / (heightmapResolution - 1);
               heights[y, x] = heightmap.GetPixelBilinear(u, v).grayscale;
           }
       }

        // SetHeights takes the array as [y, x], which is why heights is indexed that way.
        terrainData.SetHeights(0, 0, heights);

        // Apply textures to the terrain
        List<TerrainLayer> terrainLayers = new List<TerrainLayer>();
        // The texture entry of each layer that was created, in the same order.
        List<List<double>> layerTextures = new List<List<double>>();
        if (zoneData.zone_textures != null)
        {
            for (int i = 0; i < zoneData.zone_textures.Count; i++)
            {
                TerrainLayer layer = CreateTerrainLayer(zoneData.zone_textures[i].ToArray());
                if (layer != null)
                {
                    terrainLayers.Add(layer);
                    layerTextures.Add(zoneData.zone_textures[i]);
                }
                else
                {
                    Debug.LogWarning($"Failed to create terrain layer at index {i}");
                }
            }
        }
        else
        {
            Debug.LogWarning("Zone textures array was null.");
        }


        // Assign terrain layers to terrain data and apply a terrain diffuse material
        if (terrainLayers.Count > 0)
        {
            terrainData.terrainLayers = terrainLayers.ToArray();
            Material terrainMaterial = new Material(Shader.Find("Nature/Terrain/Diffuse"));
            terrain.materialTemplate = terrainMaterial;
            Debug.Log("Assigned terrain material with shader Nature/Terrain/Diffuse");
        }
        else
        {
            Debug.LogWarning("No valid terrain layers found for this zone!");
        }

       // --- Generate splatmap conforming to new height ranges ---
        
        int alphaMapResolution = terrainData.alphamapResolution;
        int alphaMapHeight = terrainData.alphamapResolution;
        // The third dimension must equal the layer count, which is zero when no layer was created.
        float[,,] splatMap = new float[alphaMapHeight, alphaMapResolution, terrainLayers.Count];
        
        for (int y = 0; y < alphaMapHeight; y++)
        {
            for (int x = 0; x < alphaMapResolution; x++)
            {
                // Normalize x and y coordinates
                float normalizedX = (float)x / (alphaMapResolution - 1);
                float normalizedY = (float)y / (alphaMapHeight - 1);

                // Get the interpolated height at this location from the terrain data; it is in
                // world units, so it is divided by the height span to match the layer bands
                float normalizedHeight = terrainData.GetInterpolatedHeight(normalizedX, normalizedY) / terrainData.size.y;

                // We now compute the weight for each layer based on the normalized height.
                float totalWeight = 0.0f;
                float[] layerWeights = new float[terrainLayers.Count];

                for (int i = 0; i < terrainLayers.Count; i++)
                {
                    List<double> textureEntry = layerTextures[i];
                    // Entry format used here: [0] texture id, [1] min height, [2] max height, [3]
                    // and [4] tile size, [5] maximum alpha.
                    float minHeight = (float)textureEntry[1];
                    float maxHeight = (float)textureEntry[2];
                    float maxTextureAlpha = (float)textureEntry[5]; // the maximum alpha for that layer

                    // Compute this layer's weight: if the height lies within [hMin, hMax],
                    // then linearly interpolate its contribution.
                    float weight = Mathf.Clamp01((normalizedHeight - minHeight) / (maxHeight - minHeight));
                    weight *= maxTextureAlpha;
                    layerWeights[i] = weight;
                    totalWeight += weight;
                }

                // Normalize the weights so that they sum to 1.
                for (int i = 0; i < terrainLayers.Count; i++)
                {
                    // Dividing by the total makes the weights sum to 1, for example 0.5 and 1.5
                    // become 0.25 and 0.75; a point where no layer has weight gets all zeros.
                    splatMap[y, x, i] = totalWeight > 0f ? (layerWeights[i] / totalWeight) : 0f;
                }
            }
        }

        terrainData.SetAlphamaps(0, 0, splatMap);

        Debug.Log($"Terrain for zone '{zoneData.zone_name}' generated with {terrainLayers.Count} layers.");
        return terrainObject;
    }

    /// <summary>
    /// Creates a TerrainLayer from texture data.
    /// </summary>
    private static TerrainLayer CreateTerrainLayer(double[] texData)
    {
        // Needs at least five values; an entry with fewer than six passes here but fails the alpha
        // read in the splatmap loop.
        if (texData == null || texData.Length < 5)
        {
            Debug.LogWarning("Invalid texture entry, cannot create TerrainLayer.");
            return null;
        }

        int textureID = (int)texData[0]; 
        float texWidth = (float)texData[3]; // Repetition rate U
        float texHeight = (float)texData[4]; // Repetition rate V

        string texturePath = $"TEXTURE/{textureID}"; // Ensure texture is stored in Resources/TEXTURE/
        var tex = Resources.Load<Texture2D>(texturePath);
        
        if (tex == null)
        {
            Debug.LogWarning($"Failed to load texture {textureID} from Resources/TEXTURE/");
            return null;
        }
        // Repeat wrap is needed so the texture tiles across the terrain at the given tile size.
        tex.wrapMode = TextureWrapMode.Repeat;
        TerrainLayer layer = new TerrainLayer();
        layer.diffuseTexture = tex;
        layer.tileSize = new Vector2(texWidth, texHeight); // UV Repetition

        Debug.Log($"Created TerrainLayer {textureID} ({tex.width}x{tex.height})");
        return layer;
    }

}
