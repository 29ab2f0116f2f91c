// Stand-in for the game's server: accounts and characters in memory, answering the client's
// sign-in, character creation and world entry through the networking stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Mirror.Authenticators.SteamAuthenticator;

public static class GameServer
{
    /// <summary>
    /// Each account's characters, keyed by the account's username (the Steam id).
    /// </summary>
    public static readonly Dictionary<string, List<CharacterHandler.CharacterData>> accounts = new Dictionary<string, List<CharacterHandler.CharacterData>>();

    public static void Start()
    {
        accounts.Clear();
        NetworkServer.Listen(1);
        NetworkServer.RegisterHandler<AuthRequestMessage>(OnSignIn);
        NetworkServer.RegisterHandler<CharacterCreateRequestMessage>(OnCharacterCreate);
        NetworkServer.RegisterHandler<RequestEnterWorldMessage>(OnEnterWorld);
    }

    static List<CharacterHandler.CharacterData> Characters(NetworkConnectionToClient conn) => accounts[(string)conn.authenticationData];

    static void OnSignIn(NetworkConnectionToClient conn, AuthRequestMessage msg)
    {
        if (!accounts.ContainsKey(msg.username)) accounts[msg.username] = new List<CharacterHandler.CharacterData>();
        conn.authenticationData = msg.username;
        Debug.Log("Server: " + msg.username + " signed in");
        conn.Send(new AuthResponseMessage
        {
            characters = Characters(conn).Select(c => string.Join("#", c.Race, c.Gender, c.Class, c.Promotion, c.FirstName, c.LastName, c.level)).ToArray()
        });
    }

    static void OnCharacterCreate(NetworkConnectionToClient conn, CharacterCreateRequestMessage msg)
    {
        if (accounts.Values.Any(list => list.Any(c => c.FirstName == msg.FirstName)))
        {
            conn.Send(new CharacterCreateResponseMessage { status = "invalid name" });
            return;
        }
        Characters(conn).Add(new CharacterHandler.CharacterData
        {
            Race = msg.Race, Gender = msg.Gender, Class = msg.Class, Promotion = "", FirstName = msg.FirstName, LastName = msg.LastName, level = 1
        });
        conn.Send(new CharacterCreateResponseMessage { status = "success" });
    }

    /// <summary>
    /// Loads the world scene and spawns the player prefab as the connection's player, carrying
    /// the chosen character.
    /// </summary>
    static void OnEnterWorld(NetworkConnectionToClient conn, RequestEnterWorldMessage msg)
    {
        var character = Characters(conn).FirstOrDefault(c => c.FirstName == msg.character);
        if (character == null)
        {
            Debug.LogWarning("Server: no character " + msg.character + " on this account");
            return;
        }
        Action<Scene, LoadSceneMode> spawn = null;
        spawn = (scene, mode) =>
        {
            SceneManager.sceneLoaded -= spawn;
            var prefab = GameObject.Find("NetworkManager").GetComponent<NetworkManager>().playerPrefab;
            var player = UnityEngine.Object.Instantiate(prefab);
            var pc = player.GetComponent<PlayerCharacter>();
            pc.firstName = character.FirstName;
            pc.lastName = character.LastName;
            pc.playerRace = character.Race;
            pc.playerClass = character.Class;
            pc.level = character.level;
            NetworkServer.AddPlayerForConnection(conn, player);
        };
        SceneManager.sceneLoaded += spawn;
        SceneManager.LoadSceneAsync(2);
    }
}
