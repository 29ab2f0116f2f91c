// The engine's part: the game's scenes by build index, with the objects the scripts find and the
// fields and button wiring each scene would assign.
using System;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using Mirror.Authenticators;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builders for the three scenes, keyed by build index. SceneManager.BuildPending runs a builder
/// after destroying the previous scene's root objects (except those kept by DontDestroyOnLoad), so
/// each builder starts from an almost empty scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Given to the world's ZoneGenerator as its loadID; nothing else in this file reads it.
    /// </summary>
    public const int SampleZone = 1;
    public const int SampleStructure = 100;
    /// <summary>
    /// Each name gives one race button in creation and two model objects per RaceModels call, name
    /// plus "Male" and name plus "Female", so these 7 names give 14 models.
    /// </summary>
    static readonly string[] races = { "Human", "Dwarf", "HalfGiant", "Vampire", "Irekei", "Shade", "Elf" };

    /// <summary>
    /// Host.Start calls this before LoadScene(0), and GameServer.OnEnterWorld loads index 2, so all
    /// three indices must be registered before either runs.
    /// </summary>
    public static void Register()
    {
        SceneManager.buildSettings[0] = Loader;
        SceneManager.buildSettings[1] = Lobby;
        SceneManager.buildSettings[2] = World;
    }

    /// <summary>
    /// RectTransform is put ahead of the requested components, so Ui("X", p, typeof(Text)) creates
    /// an object with RectTransform and Text.
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The child label's text equals the button's own object name, so the host's click command
    /// finds the button whichever of the two it looks for, e.g. "click Play".
    /// </summary>
    static Button Click(string name, Transform parent, UnityAction onClick)
    {
        var button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        Label("Label", button.transform, name);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Models are created in races order with Male before Female (HumanMale, HumanFemale,
    /// DwarfMale, ...), each parented to parent; each call creates a new set, so the lobby's and
    /// creation's lists share no objects.
    /// </summary>
    static List<GameObject> RaceModels(Transform parent) =>
        races.SelectMany(r => new[] { r + "Male", r + "Female" }).Select(n => { var m = new GameObject(n); m.transform.parent = parent; return m; }).ToList();

    /// <summary>
    /// Scene 0, the first one Host.Start builds: a GameLoader on an object named AssetData, with a
    /// progress bar and progress text under a root Canvas.
    /// </summary>
    static void Loader()
    {
        var canvas = Ui("Canvas", null);
        var loader = new GameObject("AssetData").AddComponent<GameLoader>();
        loader.progressBar = Ui("ProgressBar", canvas.transform, typeof(Slider)).GetComponent<Slider>();
        loader.progressText = Label("ProgressText", canvas.transform);
    }

    /// <summary>
    /// Scene 1: the Steam sign-in objects, the character list, and the character creation screen,
    /// which LobbyManager switches between through LobbyStuff and CreationStuff.
    /// </summary>
    static void Lobby()
    {
        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 1, -10);

        var lobby = new GameObject("LobbyManager").AddComponent<LobbyManager>();
        // SteamAuthenticator sits on the same object as NetworkManager because StartClient finds
        // the authenticator with GetComponent. NetworkManager's Awake calls DontDestroyOnLoad, so
        // this object and its children stay alive into the world scene, where GameServer finds it
        // by the name "NetworkManager".
        var network = new GameObject("NetworkManager", typeof(NetworkManager), typeof(SteamAuthenticator));
        var steam = network.AddComponent<SteamManagement>();
        steam.usernameText = Label("SteamUsername", network.transform);
        steam.clientIDText = Label("SteamID", network.transform);
        steam.steamIcon = Ui("SteamAvatar", network.transform, typeof(RawImage)).GetComponent<RawImage>();
        steam.errorPanel = Ui("SteamErrorPanel", network.transform, typeof(Image));
        Label("Message", steam.errorPanel.transform, "Steam is not running.");
        // The error panel starts hidden.
        steam.errorPanel.SetActive(false);
        // OnEnterWorld reads playerPrefab from this object after scene 2 has been built, which
        // works only because this object survives the scene change.
        network.GetComponent<NetworkManager>().playerPrefab = PlayerPrefab();

        var lobbyStuff = Ui("LobbyStuff", null);
        lobby.LobbyStuff = lobbyStuff;
        lobby.raceModels = RaceModels(lobbyStuff.transform);
        lobby.steamUsername = Label("LobbySteamName", lobbyStuff.transform);
        lobby.steamClientID = Label("LobbySteamID", lobbyStuff.transform);
        lobby.steamAvatar = Ui("LobbySteamAvatar", lobbyStuff.transform, typeof(RawImage)).GetComponent<RawImage>();
        lobby.SelectionButtonArea = Ui("CharacterList", lobbyStuff.transform).transform;
        // Template for one entry in the character list, with child labels Name, Info and Level; it
        // is made a root object and handed over through GameObject.Prefab rather than placed under
        // CharacterList.
        var template = Ui("CharacterButton", null, typeof(Image), typeof(Button));
        foreach (var text in new[] { "Name", "Info", "Level" }) Label(text, template.transform);
        lobby.SelectionButtonTemplate = GameObject.Prefab(template);
        // Play starts hidden.
        lobby.playButton = Click("Play", lobbyStuff.transform, lobby.EnterWorld).gameObject;
        lobby.playButton.SetActive(false);
        Click("NewCharacter", lobbyStuff.transform, () => lobby.buttonPress(int.MaxValue));

        var creationStuff = Ui("CreationStuff", null);
        lobby.CreationStuff = creationStuff;
        var platform = new GameObject("Charcter platform");
        platform.transform.parent = creationStuff.transform;
        // CharacterCreation gets its own 14 race models under the platform, separate from the
        // lobby's.
        var creation = platform.AddComponent<CharacterCreation>();
        creation.races = RaceModels(platform.transform);
        // Each loop iteration has its own race variable, so each button's listener passes its own
        // name, e.g. the Elf button calls UpdateRace("Elf").
        foreach (var race in races) Click(race, creationStuff.transform, () => creation.UpdateRace(race));
        foreach (var gender in new[] { "Male", "Female" }) Click(gender, creationStuff.transform, () => creation.UpdateGender(gender));
        creation.FighterButton = Click("Fighter", creationStuff.transform, () => creation.SwapClass("Fighter"));
        creation.RogueButton = Click("Rogue", creationStuff.transform, () => creation.SwapClass("Rogue"));
        creation.HealerButton = Click("Healer", creationStuff.transform, () => creation.SwapClass("Healer"));
        creation.MageButton = Click("Mage", creationStuff.transform, () => creation.SwapClass("Mage"));
        // Each stat gets two buttons named with a + or - suffix, e.g. "strength+" and "strength-",
        // which is also the name a host click command uses.
        foreach (var stat in new[] { "strength", "dexterity", "constitution", "intelligence", "spirit" })
        {
            Click(stat + "+", creationStuff.transform, () => creation.increaseStat(stat));
            Click(stat + "-", creationStuff.transform, () => creation.decreaseStat(stat));
        }
        creation.StrengthDisplay = Label("StrengthDisplay", creationStuff.transform);
        creation.DexterityDisplay = Label("DexterityDisplay", creationStuff.transform);
        creation.ConstitutionDisplay = Label("ConstitutionDisplay", creationStuff.transform);
        creation.IntelligenceDisplay = Label("IntelligenceDisplay", creationStuff.transform);
        creation.SpiritDisplay = Label("SpiritDisplay", creationStuff.transform);
        creation.AvailableDisplay = Label("AvailableDisplay", creationStuff.transform);
        creation.infoText = Label("InfoText", creationStuff.transform);
        creation.charFirstName = Ui("FirstName", creationStuff.transform, typeof(InputField)).GetComponent<InputField>();
        creation.charLastName = Ui("LastName", creationStuff.transform, typeof(InputField)).GetComponent<InputField>();
        Click("Create", creationStuff.transform, creation.CreateCharacter);
        Click("Cancel", creationStuff.transform, lobby.CancelCreation);
        creation.AttemptingPanel = Ui("AttemptingPanel", creationStuff.transform, typeof(Image));
        creation.AttmeptingStausText = Label("AttemptingStatus", creation.AttemptingPanel.transform);
        // Close only hides the panel. The panel is hidden after its children are created and
        // wired, so it starts inactive.
        creation.AttemptingCloseButton = Click("Close", creation.AttemptingPanel.transform, () => creation.AttemptingPanel.SetActive(false)).gameObject;
        creation.AttemptingPanel.SetActive(false);

        // The trait list's TraitManager builds its entries from the TraitButton template, whose
        // Name and Cost labels are the child texts.
        var traits = Ui("TraitList", creationStuff.transform).AddComponent<TraitManager>();
        var traitButton = Ui("TraitButton", null, typeof(Image), typeof(Button), typeof(CreationTraitButton));
        Label("Name", traitButton.transform);
        Label("Cost", traitButton.transform);
        traits.traitButton = GameObject.Prefab(traitButton);
        var description = Ui("TraitDescriptionPanel", creationStuff.transform, typeof(Image));
        // An alpha of 0 makes the description panel's image fully transparent.
        description.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Label("Text", description.transform);
    }

    /// <summary>
    /// NetworkManager's player prefab: what the server spawns for the character entering the world.
    /// </summary>
    static GameObject PlayerPrefab()
    {
        // The server instantiates this when a character enters the world. OnEnterWorld copies the
        // character's name, race, class and level onto PlayerCharacter.
        var player = new GameObject("Player", typeof(AbstractObject), typeof(PlayerCharacter), typeof(PlayerStats),
            typeof(PlayerBonuses), typeof(NetworkPlayerController), typeof(ThirdPersonCamera));
        // The same speed applies to every player spawned from this prefab.
        player.GetComponent<AbstractObject>().movementSpeed = 5f;
        return GameObject.Prefab(player);
    }

    /// <summary>
    /// Scene 2, loaded by OnEnterWorld. GameServer's sceneLoaded handler runs only after this
    /// builder returns, because BuildPending raises sceneLoaded after calling the builder.
    /// </summary>
    static void World()
    {
        new GameObject("Main Camera", typeof(Camera));
        new GameObject("Zone").AddComponent<ZoneGenerator>().loadID = SampleZone;
        var structure = new GameObject("StructureSpawn").AddComponent<AssetGenerator>();
        structure.structureID = SampleStructure;
        // The structure spawner is placed at (10, 0, 10).
        structure.transform.position = new Vector3(10, 0, 10);
    }
}
