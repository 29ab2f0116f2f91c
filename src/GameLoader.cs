/*
 * Loads JSON text assets from Resources folders into seven dictionaries keyed by int, then starts
 * loading the scene at build index 1. Start keeps the object alive across scene loads and runs
 * LoadAllData as a coroutine. That coroutine runs each category loader to the end in a fixed
 * order: runes, structures, statics, items, zones, renders, meshes. Each loader parses one file
 * per frame, stores it under its file name converted to an int, and reports progress on the shared
 * slider and text. A file that fails to parse or convert is logged and skipped, and loading goes
 * on.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameLoader : MonoBehaviour
{
    [Header("UI References")]
    public Slider progressBar;      // assign in Inspector
    public Text progressText;       // optional, can be null

    [Header("Runtime Data")]
    public Dictionary<int, RuneData> Runes = new Dictionary<int, RuneData>();
    public Dictionary<int, StructureData> Structures = new Dictionary<int, StructureData>();
    public Dictionary<int, StaticData> Statics = new Dictionary<int, StaticData>();
    public Dictionary<int, ItemData> Items = new Dictionary<int, ItemData>();
    public Dictionary<int, RenderData> Renders = new Dictionary<int, RenderData>();
    public Dictionary<int, MeshData> Meshes = new Dictionary<int, MeshData>();
    public Dictionary<int, ZoneData> Zones = new Dictionary<int, ZoneData>();

    public void Start()
    {
        // Without this the object, and every dictionary it fills, would be destroyed when
        // DataLoadCompleted loads the next scene.
        DontDestroyOnLoad(gameObject);
        // Loading runs as a coroutine so each loader can give up a frame per file and let the
        // progress UI redraw.
        StartCoroutine(LoadAllData());
    }

    /// <summary>
    /// Yielding a nested IEnumerator makes Unity run that loader to completion before the next one
    /// starts, so categories never interleave on the shared progress bar, and the scene switch
    /// comes only after every loader has finished.
    /// </summary>
    private IEnumerator LoadAllData()
    {
        // Load all runes
        yield return LoadAllRunesWithProgress();

        // Load all structures
        yield return LoadAllStructuresWithProgress();

        yield return LoadAllStaticsWithProgress();

        yield return LoadAllItemsWithProgress();
        yield return LoadAllZonesWithProgress();
        yield return LoadAllRendersWithProgress();
        yield return LoadAllMeshesWithProgress();

        // DataLoadCompleted contains no yield, so its body runs as soon as it is called here; the
        // null it returns makes this coroutine wait one more frame and then end.
        yield return DataLoadCompleted();
    }

    /// <summary>
    /// Unlike the other loaders, this one reads two folders and treats them as a single category
    /// with one progress range.
    /// </summary>
    private IEnumerator LoadAllStructuresWithProgress()
    {
        // Load both sets of structure assets
        TextAsset[] assetStructures = Resources.LoadAll<TextAsset>("COBJECTS/ASSETSTRUCTURE");
        TextAsset[] baseStructures = Resources.LoadAll<TextAsset>("COBJECTS/STRUCTURE");

        // Merge them into a single list
        List<TextAsset> allStructures = new List<TextAsset>();
        // Assets from ASSETSTRUCTURE go first, so if both folders hold a file with the same name,
        // the ASSETSTRUCTURE one is stored and adding the second throws a duplicate-key
        // ArgumentException, which the catch below logs.
        allStructures.AddRange(assetStructures);
        allStructures.AddRange(baseStructures);

        // When both folders are empty, total is 0, the bar range becomes 0 to 0 and the loop body
        // never runs.
        int total = allStructures.Count;
        int loaded = 0;

        // Set up the progress bar
        if (progressBar != null)
        {
            progressBar.minValue = 0;
            // The range is reset for each category, so the bar refills from zero for every loader
            // instead of tracking overall progress.
            progressBar.maxValue = total;
            progressBar.value = 0;
        }

        // Process each merged structure asset
        foreach (TextAsset file in allStructures)
        {
            // Yielding before the parse spreads the work at one file per frame, so a folder of 300
            // files takes at least 300 frames.
            yield return null; // Yield to allow progress bar updates

            try
            {
                // A file whose text deserializes to null still counts toward progress but is not
                // stored.
                StructureData structure = JsonConvert.DeserializeObject<StructureData>(file.text);
                if (structure != null)
                {
                    // Convert.ToInt32 reads the asset name, which is the file name without its
                    // extension: a name such as 1024 becomes key 1024. A non-numeric name throws
                    // FormatException and a repeated key throws ArgumentException; both are caught
                    // below.
                    Structures.Add(Convert.ToInt32(file.name), structure);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error reading structure {file.name}: {ex.Message}");
            }

            // Update progress
            loaded++;
            if (progressBar != null)
            {
                progressBar.value = loaded;
            }

            if (progressText != null)
            {
                // With 5 of 12 files done, this shows Loading Structures 5/12.
                progressText.text = $"Loading Structures {loaded}/{total}";
            }
        }
    }

    /// <summary>
    /// Loads every asset under COBJECTS/RUNE into Runes using the same yield, parse, store and
    /// report steps as the other single-folder loaders; it runs first, so it sets the first
    /// progress range.
    /// </summary>
    private IEnumerator LoadAllRunesWithProgress()
    {
        TextAsset[] allRunes = Resources.LoadAll<TextAsset>("COBJECTS/RUNE");
        int total = allRunes.Length;
        int loaded = 0;

        if (progressBar != null)
        {
            progressBar.minValue = 0;
            progressBar.maxValue = total;
            progressBar.value = 0;
        }

        for (int i = 0; i < total; i++)
        {
            TextAsset runeFile = allRunes[i];

            // Yield to let the progress bar update
            yield return null;

            // Deserialize the rune data
            try
            {
                RuneData rune = JsonConvert.DeserializeObject<RuneData>(runeFile.text);
                if (rune != null)
                {
                    // A rune whose file name is already a key in Runes throws here, and the catch
                    // logs it and keeps the earlier entry.
                    Runes.Add(Convert.ToInt32(runeFile.name), rune);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error reading rune {runeFile.name}: {ex.Message}");
            }

            // Update UI
            loaded++;
            if (progressBar != null)
            {
                progressBar.value = loaded;
            }

            // Optional: update text
            if (progressText != null)
            {
                progressText.text = $"Loading Runes {loaded}/{total}";
            }
        }
    }

    /// <summary>
    /// Fills Statics from COBJECTS/STATIC one file per frame; failures are logged and still
    /// counted.
    /// </summary>
    private IEnumerator LoadAllStaticsWithProgress()
    {
        TextAsset[] allStatics = Resources.LoadAll<TextAsset>("COBJECTS/STATIC");
        int total = allStatics.Length;
        int loaded = 0;

        if (progressBar != null)
        {
            progressBar.minValue = 0;
            progressBar.maxValue = total;
            progressBar.value = 0;
        }

        for (int i = 0; i < total; i++)
        {
            TextAsset file = allStatics[i];

            // Yield to let the progress bar update
            yield return null;

            // Deserialize the static data
            try
            {
                StaticData staticdata = JsonConvert.DeserializeObject<StaticData>(file.text);
                if (staticdata != null)
                {
                    Statics.Add(Convert.ToInt32(file.name), staticdata);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error reading static {file.name}: {ex.Message}");
            }

            // Update UI
            loaded++;
            if (progressBar != null)
            {
                progressBar.value = loaded;
            }

            // Optional: update text
            if (progressText != null)
            {
                progressText.text = $"Loading Statics {loaded}/{total}";
            }
        }
    }

    /// <summary>
    /// Fills Items from COBJECTS/ITEM; it runs after statics and before zones in LoadAllData.
    /// </summary>
    private IEnumerator LoadAllItemsWithProgress()
    {
        TextAsset[] allItems = Resources.LoadAll<TextAsset>("COBJECTS/ITEM");
        int total = allItems.Length;
        int loaded = 0;

        if (progressBar != null)
        {
            progressBar.minValue = 0;
            progressBar.maxValue = total;
            progressBar.value = 0;
        }

        for (int i = 0; i < total; i++)
        {
            TextAsset file = allItems[i];

            // Yield to let the progress bar update
            yield return null;

            // Deserialize the item data
            try
            {
                ItemData itemdata = JsonConvert.DeserializeObject<ItemData>(file.text);
                if (itemdata != null)
                {
                    Items.Add(Convert.ToInt32(file.name), itemdata);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error reading item {file.name}: {ex.Message}");
            }

            // Update UI
            loaded++;
            if (progressBar != null)
            {
                progressBar.value = loaded;
            }

            // Optional: update text
            if (progressText != null)
            {
                progressText.text = $"Loading Items {loaded}/{total}";
            }
        }
    }

    /// <summary>
    /// Reads from RENDER at the Resources root rather than under COBJECTS and fills Renders.
    /// </summary>
    private IEnumerator LoadAllRendersWithProgress()
    {
        TextAsset[] allRenders = Resources.LoadAll<TextAsset>("RENDER");
        int total = allRenders.Length;
        int loaded = 0;

        if (progressBar != null)
        {
            progressBar.minValue = 0;
            progressBar.maxValue = total;
            progressBar.value = 0;
        }

        for (int i = 0; i < total; i++)
        {
            TextAsset file = allRenders[i];

            // Yield to let the progress bar update
            yield return null;

            // Deserialize the render data
            try
            {
                RenderData renderData = JsonConvert.DeserializeObject<RenderData>(file.text);
                if (renderData != null)
                {
                    Renders.Add(Convert.ToInt32(file.name), renderData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error reading item {file.name}: {ex.Message}");
            }

            // Update UI
            loaded++;
            if (progressBar != null)
            {
                progressBar.value = loaded;
            }

            // Optional: update text
            if (progressText != null)
            {
                progressText.text = $"Loading Render Files {loaded}/{total}";
            }
        }
    }

    /// <summary>
    /// Fills Meshes from MESH at the Resources root; it is the last loader, so its progress text is
    /// replaced by DataLoadCompleted's message right after it finishes.
    /// </summary>
    private IEnumerator LoadAllMeshesWithProgress()
    {
        TextAsset[] allMeshes = Resources.LoadAll<TextAsset>("MESH");
        int total = allMeshes.Length;
        int loaded = 0;

        if (progressBar != null)
        {
            progressBar.minValue = 0;
            progressBar.maxValue = total;
            progressBar.value = 0;
        }

        for (int i = 0; i < total; i++)
        {
            TextAsset file = allMeshes[i];

            // Yield to let the progress bar update
            yield return null;

            // Deserialize the mesh data
            try
            {
                MeshData meshData = JsonConvert.DeserializeObject<MeshData>(file.text);
                if (meshData != null)
                {
                    Meshes.Add(Convert.ToInt32(file.name), meshData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error reading item {file.name}: {ex.Message}");
            }

            // Update UI
            loaded++;
            if (progressBar != null)
            {
                progressBar.value = loaded;
            }

            // Optional: update text
            if (progressText != null)
            {
                progressText.text = $"Loading Mesh Files {loaded}/{total}";
            }
        }
    }

    /// <summary>
    /// Reads the CZONE folder at the Resources root into Zones; it runs after items and before
    /// renders.
    /// </summary>
    private IEnumerator LoadAllZonesWithProgress()
    {
        TextAsset[] allZones = Resources.LoadAll<TextAsset>("CZONE");
        int total = allZones.Length;
        int loaded = 0;

        if (progressBar != null)
        {
            progressBar.minValue = 0;
            progressBar.maxValue = total;
            progressBar.value = 0;
        }

        for (int i = 0; i < total; i++)
        {
            TextAsset file = allZones[i];

            // Yield to let the progress bar update
            yield return null;

            // Deserialize the zone data
            try
            {
                ZoneData zoneData = JsonConvert.DeserializeObject<ZoneData>(file.text);
                if (zoneData != null)
                {
                    Zones.Add(Convert.ToInt32(file.name), zoneData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error reading item {file.name}: {ex.Message}");
            }

            // Update UI
            loaded++;
            if (progressBar != null)
            {
                progressBar.value = loaded;
            }

            // Optional: update text
            if (progressText != null)
            {
                progressText.text = $"Loading Zones {loaded}/{total}";
            }
        }
    }

    /// <summary>
    /// Hides the slider's GameObject, shows a final message if a text is assigned, and starts the
    /// asynchronous scene load.
    /// </summary>
    private IEnumerator DataLoadCompleted()
    {
        // Switch to the next scene when everything is loaded
        if (progressBar != null)
        {
            progressBar.gameObject.SetActive(false);
        }

        if (progressText != null)
        {
            progressText.text = "Cleaning Up...";
        }

        // The returned AsyncOperation is not awaited; Unity loads scene 1 in the background in the
        // default single mode, replacing the current scene, while this object survives through
        // DontDestroyOnLoad.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
        return null;
    }
}
