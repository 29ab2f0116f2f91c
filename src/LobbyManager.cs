/*
 * Drives the character-select lobby. Start hides the creation panel and all race models, then
 * builds the selection buttons. Each frame, Update turns the camera toward whichever panel is
 * shown and copies Steam profile data from the SteamAuthenticator on the object named
 * NetworkManager. When that authenticator's forceReload flag is set, Update parses its
 * '#'-separated character strings into CharacterData, and UpdateCharacters rebuilds the buttons.
 * The buttons route through buttonPress to select a character and show its race model, and
 * EnterWorld sends the selected character's first name to the server.
 */
using Mirror;
using Mirror.Authenticators;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static CharacterHandler;

public class LobbyManager : MonoBehaviour
{
    public GameObject CreationStuff;
    public GameObject LobbyStuff;
    public List<GameObject> raceModels;
    public CharacterData selectedCharacter;
    public List<CharacterData> characters = new List<CharacterData>();
    public List<GameObject> buttons = new List<GameObject>();
    /// <summary>
    /// Degrees per second passed to MoveTowards, so a full swing of 38 degrees takes about 0.76
    /// seconds.
    /// </summary>
    float rotationSpeed = 50f;
    /// <summary>
    /// Yaw the camera heads for: -38 while the lobby panel is shown, 0 while the creation panel is
    /// shown.
    /// </summary>
    float targetY = -38f;
    public Text steamUsername;
    public Text steamClientID;
    public RawImage steamAvatar;
    public GameObject SelectionButtonTemplate;
    public Transform SelectionButtonArea;
    public GameObject playButton;
    // Start is called before the first frame update
    void Start()
    {
        
        
        CreationStuff.SetActive(false);
        LobbyStuff.SetActive(true);

        foreach (var model in raceModels)
        {
            model.SetActive(false);
        }
        
        UpdateCharacters();

    }

    // Update is called once per frame
    void Update()
    {
        // If neither panel is active, for example after EnterWorld hides the lobby, targetY keeps
        // its last value.
        if (LobbyStuff.activeSelf)
        {
            targetY = -38;
        }
        else if(CreationStuff.activeSelf)
        {
            targetY = 0;
        }
         Vector3 angles = Camera.main.transform.localEulerAngles;
        
        // Normalize the y-angle to avoid the 360° wrap affecting the transition.
        if (angles.y > 180f)
        {
            // For example, a stored yaw of 322 becomes -38, which already equals the lobby target,
            // so the camera stays put instead of sweeping the long way round.
            angles.y -= 360f;
        }
        
        // Smoothly move the y-angle toward targetY with a constant speed.
            float newY = Mathf.MoveTowards(angles.y, targetY, rotationSpeed * Time.deltaTime);
        
        // Only the yaw changes; pitch and roll are written back unchanged.
        Camera.main.transform.localEulerAngles = new Vector3(angles.x, newY, angles.z);
        
        // The lookup repeats every frame; if no such object exists, the profile fields and
        // character list are left as they are.
        GameObject networkManager = GameObject.Find("NetworkManager");
        if (networkManager != null)
        {
            steamUsername.text = networkManager.GetComponent<SteamAuthenticator>().steamUsername;
            steamClientID.text = networkManager.GetComponent<SteamAuthenticator>().steamClientID;
            var avatar = networkManager.GetComponent<SteamAuthenticator>().steamAvatar;
            // A null avatar leaves whatever texture is already shown.
            if (avatar != null)
            {
                steamAvatar.texture = avatar;
            }

            if (networkManager.GetComponent<SteamAuthenticator>().forceReload)
            {
                // The flag is cleared before parsing, so each reload request rebuilds the list
                // once rather than every frame.
                networkManager.GetComponent<SteamAuthenticator>().forceReload = false;
                characters = new List<CharacterData>();
                foreach (string character in networkManager.GetComponent<SteamAuthenticator>().loadedCharacters)
                {
                    // Each entry is read as Race#Gender#Class#Promotion#FirstName#LastName#Level.
                    // An entry with fewer than seven fields throws an index error, and a
                    // non-numeric seventh field makes Convert.ToInt32 throw.
                    var data = character.Split("#");
                    CharacterData chrdata = new CharacterData();
                    chrdata.Race = data[0];
                    chrdata.Gender = data[1];
                    chrdata.Class = data[2];
                    chrdata.Promotion = data[3];
                    chrdata.FirstName = data[4];
                    chrdata.LastName = data[5];
                    chrdata.level = Convert.ToInt32(data[6]);
                    characters.Add(chrdata);
                }
                UpdateCharacters();
            }
        }
        
    }

    /// <summary>
    /// Replaces all selection buttons with one per entry in characters, then selects the first
    /// character if there is one.
    /// </summary>
    public void UpdateCharacters()
    {
        foreach (var button in buttons)
        {
            Destroy(button);
        }
        // Destroy only takes effect at the end of the frame, so the list is emptied here to keep
        // the old buttons from being reused.
        buttons.Clear();
        foreach (var data in characters)
        {
            var characterButton = Instantiate(SelectionButtonTemplate);
            // Relies on the template having at least three Text children, in the order name, race
            // and class, level.
            characterButton.transform.GetComponentsInChildren<Text>()[0].text = data.FirstName + " " + data.LastName;
            characterButton.transform.GetComponentsInChildren<Text>()[1].text = data.Race + " : " + data.Class;
            characterButton.transform.GetComponentsInChildren<Text>()[2].text = "Level: " + data.level;
            characterButton.transform.parent = SelectionButtonArea;
            buttons.Add(characterButton);
            characterButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                // IndexOf runs at click time against the current characters list, not at the
                // moment the button was built.
                buttonPress(characters.IndexOf(data));
            });
        }

        // Each button is given 135 units of scroll-area height, so four characters make the area
        // 540 tall.
        SelectionButtonArea.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(buttons.Count*135));
        // With no characters, the previous selection and playButton state stay untouched.
        if (characters.Count>0)
        {
            buttonPress(0);
        }
    }

    /// <summary>
    /// Shows only the model whose object name is Race followed by Gender (Human and Male give
    /// HumanMale) and hides the rest; if none matches, every model is hidden.
    /// </summary>
    public void updateCharacter()
    {
        foreach (var model in raceModels)
        {
            if (model.transform.name.Equals(selectedCharacter.Race + selectedCharacter.Gender))
            {
                model.SetActive(true);
            }else
            {
                model.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// An id inside the list selects that character; any id at or past Count, such as a create-new
    /// button passing Count, opens the creation panel instead.
    /// </summary>
    public void buttonPress(int id)
    {
        if (characters.Count > id)
        {
            selectedCharacter = characters[id];
            updateCharacter();
            playButton.SetActive(true);
        }else
        {
            CreationStuff.SetActive(true);
            LobbyStuff.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the CharacterCreation found under CreationStuff back to a Human Male Fighter with 30
    /// points, no modifiers, empty names, traits and runes, then returns to the lobby.
    /// </summary>
    public void CancelCreation()
    {
        CharacterCreation creator = CreationStuff.GetComponentInChildren<CharacterCreation>();
        creator.Race = "Human";
        creator.Gender = "Male";
        creator.CharacterClass = "Fighter";
        creator.traits = new List<string>();
        creator.Name = "";
        creator.stats = new Dictionary<string, int>();
        creator.statsMax = new Dictionary<string, int>();
        creator.statsMin = new Dictionary<string, int>();
        creator.charFirstName.text = "";
        creator.charLastName.text = "";
        creator.runesApplied = new List<string>();
        creator.SwapRace("HumanMale");
        creator.SwapClass("Fighter");
        creator.AvailablePoints = 30;
        creator.StrengthMod = 0;
        creator.DexterityMod = 0;
        creator.ConstitutionMod = 0;
        creator.IntelligenceMod = 0;
        creator.SpiritMod = 0;
        CreationStuff.SetActive(false);
        LobbyStuff.SetActive(true);
    }

    /// <summary>
    /// Only the first name identifies the character in the request.
    /// </summary>
    public void EnterWorld()
    {
        var requestWorldMessage = new SteamAuthenticator.RequestEnterWorldMessage();
        requestWorldMessage.character = selectedCharacter.FirstName;
        if (NetworkClient.active) {
            NetworkClient.Send(requestWorldMessage);
        }
        
        // The lobby is hidden even when no client is active and nothing was sent.
        LobbyStuff.SetActive(false);
    }
}
