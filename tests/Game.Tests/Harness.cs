using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test, the sample data, and data made in a temporary folder.
/// </summary>
public static class Harness
{
    public static readonly string Data = Path.Combine(RepoRoot(), "Assets", "Resources");

    static string RepoRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.sln"))) dir = dir.Parent;
        return dir.FullName;
    }

    public static void NewEngine(string resources = null)
    {
        NetworkClient.Shutdown();
        NetworkServer.Shutdown();
        EngineLoop.Reset();
        Resources.root = resources ?? Data;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.Frame(1f / 60f);
    }

    /// <summary>
    /// Runs GameLoader on "AssetData" until it opens scene 1 (an empty scene here).
    /// </summary>
    public static GameLoader LoadData(string resources = null)
    {
        NewEngine(resources);
        SceneManager.buildSettings[1] = () => { };
        var loader = new GameObject("AssetData").AddComponent<GameLoader>();
        for (int i = 0; i < 100 && SceneManager.GetActiveScene().buildIndex != 1; i++) Frames(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        return loader;
    }

    /// <summary>
    /// A copy of the sample data with the given files written over it.
    /// </summary>
    public static string DataWith(Dictionary<string, string> files)
    {
        string root = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        foreach (var file in Directory.GetFiles(Data, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(root, Path.GetRelativePath(Data, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        foreach (var file in files)
        {
            string target = Path.Combine(root, file.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.WriteAllText(target, file.Value, System.Text.Encoding.Latin1);
        }
        return root;
    }

    /// <summary>
    /// A one-pixel grey TGA image.
    /// </summary>
    public static string GreyImage(byte grey) =>
        new string(new[] { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 0, 24, 0, grey, grey, grey }.Select(b => (char)b).ToArray());

    public const string SteamId = "76561198000000001";

    /// <summary>
    /// The game from its start through host/, with or without a signed-in Steam user.
    /// </summary>
    public static void StartGame(bool steam)
    {
        Environment.SetEnvironmentVariable("STEAM_USER", steam ? "Player1" : null);
        Environment.SetEnvironmentVariable("STEAM_ID", steam ? SteamId : null);
        Resources.root = Data;
        Host.Start();
    }

    /// <summary>
    /// Started with Steam and the account holding these characters, until the client signed in.
    /// </summary>
    public static void SignIn(params string[] characters)
    {
        StartGame(true);
        GameServer.accounts[SteamId] = characters.Select(c => c.Split('#')).Select(d => new CharacterHandler.CharacterData
        {
            Race = d[0], Gender = d[1], Class = d[2], Promotion = "", FirstName = d[3], LastName = d[4], level = int.Parse(d[5])
        }).ToList();
        for (int i = 0; i < 600 && !NetworkClient.active; i++) Host.Frame();
        Host.Wait(0.1f);
        Assert.True(NetworkClient.active);
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static List<string> Logs(LogType type)
    {
        var logs = new List<string>();
        Application.logMessageReceived += (message, stack, t) => { if (t == type) logs.Add(message); };
        return logs;
    }
}
