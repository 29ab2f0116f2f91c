/*
 * Runs a character creation screen where the player picks race, gender and class, then spends a
 * pool of points on stat adjustments and runes before sending the choice to a server. Every change
 * ends in calculateStats, which rebuilds stats, caps and remaining points from scratch and then
 * refreshes the text through UpdateVisual. Runes are looked up in TraitManager.Runes and are kept
 * only while allowed() accepts them. CreateCharacter checks the first name and starts a coroutine
 * that sends the request through SteamAuthenticator, polls its flags until a status arrives, and
 * on success adds the character to LobbyManager.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using Mirror.Authenticators;
using Mirror;

public class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// Model objects for each race and gender pair; SwapRace turns on the one whose name equals
    /// Race + Gender, for example "DwarfFemale", and turns off all others.
    /// </summary>
    public List<GameObject> races;
    public string Race = "Human";
    public string Gender = "Male";
    public string Name;
    public string CharacterClass = "Fighter";
    /// <summary>
    /// Cleared on every calculateStats pass.
    /// </summary>
    public List<string> traits = new List<string>();
    /// <summary>
    /// Current value of each of the five stats, rebuilt by calculateStats from the race base, rune
    /// grants, the player's mods and the class shift.
    /// </summary>
    public Dictionary<string, int> stats = new Dictionary<string, int>();
    /// <summary>
    /// Upper cap of each stat: the race cap plus any rune "Max..." grants. Player mods and the
    /// class shift do not change it.
    /// </summary>
    public Dictionary<string, int> statsMax = new Dictionary<string, int>();
    /// <summary>
    /// Each entry is five below the matching value in stats.
    /// </summary>
    public Dictionary<string, int> statsMin = new Dictionary<string, int>();
    /// <summary>
    /// Points left to spend. calculateStats recomputes it as 30 minus all mods, rune costs and the
    /// race cost, so it can go negative if costs exceed the pool.
    /// </summary>
    public int AvailablePoints = 30;
    public Text StrengthDisplay;
    public Text DexterityDisplay;
    public Text ConstitutionDisplay;
    public Text IntelligenceDisplay;
    public Text SpiritDisplay;
    public Text AvailableDisplay;
    public Button FighterButton;
    public Button RogueButton;
    public Button HealerButton;
    public Button MageButton;

    public Text infoText;

    public InputField charFirstName;
    public InputField charLastName;

    public GameObject AttemptingCloseButton;
    public GameObject AttemptingPanel;

    public Text AttmeptingStausText;

    /// <summary>
    /// Held while calculateStats scans runesApplied and removes runes that are no longer allowed.
    /// </summary>
    private readonly object runesLock = new object();
    public List<string> runesApplied = new List<string>();
    /// <summary>
    /// Points the player has moved into or out of each stat. increaseStat raises them while points
    /// remain, and decreaseStat lowers them no further than -5. Each unit costs one point, so a
    /// negative mod gives points back.
    /// </summary>
    public int StrengthMod = 0;
    public int DexterityMod = 0;
    public int ConstitutionMod = 0;
    public int IntelligenceMod = 0;
    public int SpiritMod = 0;

    void Start()
    {
        // Shows the default model and fills stats and text once before any input arrives.
        SwapRace(Race + Gender);
    }

    public void UpdateRace(string race)
    {
        Race = race;
        SwapRace(Race + Gender);
    }

    public void UpdateGender(string gender)
    {
        Gender = gender;
        SwapRace(Race + Gender);
    }

    /// <summary>
    /// Called on every race or gender change. Matching is exact on the object name, so if no model
    /// matches Race + Gender, every model is hidden.
    /// </summary>
    public void SwapRace(string input)
    {
        foreach (var w in races)
        {
            if (w.transform.name.Equals(input))
            {         
                w.SetActive(true);
            }
            else
            {
                w.SetActive(false);
            }
        }

        // Fighter is interactable for every listed race, so this reset always leaves a class the
        // buttons allow.
        CharacterClass = "Fighter";

        // Enables the class buttons each race may use. A race not listed here leaves the buttons
        // as they were.
        switch (Race)
        {
            case "Human":
                FighterButton.interactable = true;
                RogueButton.interactable = true;
                HealerButton.interactable = true;
                MageButton.interactable = true;
                break;

            case "Dwarf":
                FighterButton.interactable = true;
                RogueButton.interactable = false;
                HealerButton.interactable = true;
                MageButton.interactable = false;
                break;

            case "HalfGiant":
                FighterButton.interactable = true;
                RogueButton.interactable = false;
                HealerButton.interactable = false;
                MageButton.interactable = false;
                break;

            case "Vampire":
                FighterButton.interactable = true;
                RogueButton.interactable = true;
                HealerButton.interactable = false;
                MageButton.interactable = true;
                break;

            case "Irekei":
                FighterButton.interactable = true;
                RogueButton.interactable = true;
                HealerButton.interactable = true;
                MageButton.interactable = true;
                break;

            case "Shade":
                FighterButton.interactable = true;
                RogueButton.interactable = true;
                HealerButton.interactable = false;
                MageButton.interactable = true;
                break;

            case "Elf":
                FighterButton.interactable = true;
                RogueButton.interactable = true;
                HealerButton.interactable = true;
                MageButton.interactable = true;
                break;
        }

        // Runes and stat mods are dropped on every race or gender change, so the point pool starts
        // over at 30 minus the race cost.
        runesApplied = new List<string>();
        StrengthMod = 0;
        DexterityMod = 0;
        ConstitutionMod = 0;
        IntelligenceMod = 0;
        SpiritMod = 0;
        calculateStats();
    }

    public void SwapClass(string input)
    {
        CharacterClass = input;
        calculateStats();
    }

    public void calculateStats()
    {
        //setup list of runes to remove since they are no longer valid
        List<string> toRemove = new List<string>();
        // This check runs before the stats dictionaries are cleared, so allowed() compares
        // requirements against the last computed values. If it ran after the clear, every stat
        // requirement would read 0 and fail.
        lock (runesLock)
        {
            //Find those runes that are no longer allowed
            foreach (string runeName in runesApplied)
            {
                // A name missing from TraitManager.Runes gives null and is skipped, so it stays in
                // runesApplied.
                TraitManager.Runes.TryGetValue(runeName, out Rune runeData);
                if (runeData != null)
                {
                    if (!allowed(runeData))
                    {
                        toRemove.Add(runeName);
                        Debug.Log("Removing: " + runeName);
                    }
                }
            }
            //remove unavailable runes
            foreach (string runeName in toRemove)
            {
                runesApplied.Remove(runeName);
                Debug.Log("Keeping: " + runeName);
            }
        }

        //reset details
        traits.Clear();
        // The dictionaries are emptied and refilled with Add below. Without the clear, Add would
        // throw on the duplicate keys.
        stats.Clear();
        statsMax.Clear();
        statsMin.Clear();

        // Each stat starts from the player's mod. The race base and rune grants are added to it;
        // the add... totals collect the caps.
        int newStrength = StrengthMod;
        int addStrength = 0;
        int newDexterity = DexterityMod;
        int addDexterity = 0;
        int newConstitution = ConstitutionMod;
        int addConstitution = 0;
        int newIntelligence = IntelligenceMod;
        int addIntelligence = 0;
        int newSpirit = SpiritMod;
        int addSpirit = 0;

        // Rebuilt from the base of 30 on every pass rather than adjusted, so earlier changes to
        // AvailablePoints elsewhere are replaced here. Example: StrengthMod 3 and SpiritMod -2
        // leave 30 - 3 + 2 = 29 before rune and race costs.
        AvailablePoints = 30;
        AvailablePoints -= StrengthMod;
        AvailablePoints -= DexterityMod;
        AvailablePoints -= ConstitutionMod;
        AvailablePoints -= IntelligenceMod;
        AvailablePoints -= SpiritMod;

        //Apply Runes First
        foreach (string runeName in runesApplied)
        {
            TraitManager.Runes.TryGetValue(runeName, out Rune runeData);
            if (runeData != null)
            {
                // Each applied rune that is still known costs its CreationCost on every
                // recalculation.
                AvailablePoints -= runeData.CreationCost;
                if (runeData.Granted != null)
                {
                    // TryGetValue sets a missing key to 0, so a rune that grants only some stats
                    // adds nothing to the others.
                    runeData.Granted.TryGetValue("Strength", out int strength);
                    newStrength += strength;
                    runeData.Granted.TryGetValue("MaxStrength", out int maxStrength);
                    addStrength += maxStrength;
                    runeData.Granted.TryGetValue("Dexterity", out int dexterity);
                    newDexterity += dexterity;
                    runeData.Granted.TryGetValue("MaxDexterity", out int maxDexterity);
                    addDexterity += maxDexterity;
                    runeData.Granted.TryGetValue("Constitution", out int constitution);
                    newConstitution += constitution;
                    runeData.Granted.TryGetValue("MaxConstitution", out int maxConstitution);
                    addConstitution += maxConstitution;
                    runeData.Granted.TryGetValue("Intelligence", out int intelligence);
                    newIntelligence += intelligence;
                    runeData.Granted.TryGetValue("MaxIntelligence", out int maxIntelligence);
                    addIntelligence += maxIntelligence;
                    runeData.Granted.TryGetValue("Spirit", out int spirit);
                    newSpirit += spirit;
                    runeData.Granted.TryGetValue("MaxSpirit", out int maxSpirit);
                    addSpirit += maxSpirit;
                }
            }
        }

        // Adds race base values and caps, and for every race except Human subtracts a point cost.
        // A Race not listed gets no base, no cap and no cost.
        switch (Race)
        {
            case "Human":
                newStrength += 40;
                newDexterity += 40;
                newConstitution += 40;
                newIntelligence += 40;
                newSpirit += 40;

                addStrength += 100;
                addDexterity += 100;
                addConstitution += 100;
                addIntelligence += 100;
                addSpirit += 100;

                break;

            case "Dwarf":
                // Example, Dwarf Fighter with no runes or mods: points 30 - 15 = 15; Strength 45 +
                // 5 = 50 of 110; Constitution 60 + 5 = 65 of 140; Intelligence 30 - 5 = 25 of 70.
                AvailablePoints -= 15;

                newStrength += 45;
                newDexterity += 35;
                newConstitution += 60;
                newIntelligence += 30;
                newSpirit += 40;

                addStrength += 110;
                addDexterity += 80;
                addConstitution += 140;
                addIntelligence += 70;
                addSpirit += 100;



                break;

            case "HalfGiant":
                AvailablePoints -= 10;

                newStrength += 60;
                newDexterity += 40;
                newConstitution += 60;
                newIntelligence += 30;
                newSpirit += 30;

                addStrength += 150;
                addDexterity += 65;
                addConstitution += 140;
                addIntelligence += 85;
                addSpirit += 60;

                break;

            case "Vampire":
                AvailablePoints -= 25;

                newStrength += 45;
                newDexterity += 50;
                newConstitution += 45;
                newIntelligence += 50;
                newSpirit += 30;

                addStrength += 120;
                addDexterity += 120;
                addConstitution += 120;
                addIntelligence += 120;
                addSpirit += 65;

                break;

            case "Irekei":
                AvailablePoints -= 15;

                newStrength += 40;
                newDexterity += 55;
                newConstitution += 40;
                newIntelligence += 45;
                newSpirit += 30;

                addStrength += 85;
                addDexterity += 130;
                addConstitution += 90;
                addIntelligence += 110;
                addSpirit += 85;

                break;

            case "Shade":
                AvailablePoints -= 10;

                newStrength += 40;
                newDexterity += 50;
                newConstitution += 40;
                newIntelligence += 45;
                newSpirit += 30;

                addStrength += 90;
                addDexterity += 115;
                addConstitution += 95;
                addIntelligence += 110;
                addSpirit += 90;

                break;

            case "Elf":
                AvailablePoints -= 15;

                newStrength += 35;
                newDexterity += 60;
                newConstitution += 35;
                newIntelligence += 50;
                newSpirit += 40;

                addStrength += 70;
                addDexterity += 140;
                addConstitution += 70;
                addIntelligence += 120;
                addSpirit += 100;

                break;
        }

        // The class shifts stats by 5 up or down.
        switch (CharacterClass)
        {
            // Each class raises two stats by 5 and lowers two by 5, so the total of the five stats
            // does not change. Only current values move; caps do not.
            case "Fighter":
                newStrength += 5;
                newConstitution += 5;
                newIntelligence -= 5;
                newSpirit -= 5;
                break;

            case "Healer":
                newStrength -= 5;
                newConstitution += 5;
                newDexterity -= 5;
                newSpirit += 5;
                break;

            case "Mage":
                newStrength -= 5;
                newConstitution -= 5;
                newIntelligence += 5;
                newSpirit += 5;
                break;

            case "Rogue":
                newDexterity += 5;
                newConstitution -= 5;
                newIntelligence += 5;
                newSpirit -= 5;
                break;
        }

        stats.Add("Strength", newStrength);
        stats.Add("Dexterity", newDexterity);
        stats.Add("Constitution", newConstitution);
        stats.Add("Intelligence", newIntelligence);
        stats.Add("Spirit", newSpirit);

        statsMax.Add("Strength", addStrength);
        statsMax.Add("Dexterity", addDexterity);
        statsMax.Add("Constitution", addConstitution);
        statsMax.Add("Intelligence", addIntelligence);
        statsMax.Add("Spirit", addSpirit);

        // Derived from the final values, which already include mods, runes and the class shift.
        statsMin.Add("Strength", (newStrength - 5));
        statsMin.Add("Dexterity", (newDexterity - 5));
        statsMin.Add("Constitution", (newConstitution - 5));
        statsMin.Add("Intelligence", (newIntelligence - 5));
        statsMin.Add("Spirit", (newSpirit - 5));

        // Redraws the text only after all three dictionaries are filled, so getStatCurrent and
        // getStatMax never read a half-built state here.
        UpdateVisual();
    }

    public void UpdateVisual()
    {
        // The shown value is the stored stat that allowed() tests against.
        StrengthDisplay.text = "Strength: " + getStatCurrent("Strength").ToString() + " / " + getStatMax("Strength").ToString();
        DexterityDisplay.text = "Dexterity: " + getStatCurrent("Dexterity").ToString() + " / " + getStatMax("Dexterity").ToString();
        ConstitutionDisplay.text = "Constitution: " + getStatCurrent("Constitution").ToString() + " / " + getStatMax("Constitution").ToString();
        IntelligenceDisplay.text = "Intelligence: " + getStatCurrent("Intelligence").ToString() + " / " + getStatMax("Intelligence").ToString();
        SpiritDisplay.text = "Spirit: " + getStatCurrent("Spirit").ToString() + " / " + getStatMax("Spirit").ToString();

        // Shows the recomputed pool, which can be negative if race and rune costs exceed what is
        // left.
        AvailableDisplay.text = "Avaiable: " + AvailablePoints.ToString();

        string name = charFirstName.text;
        // The space and last name are added only when a last name exists, so there is no trailing
        // space.
        if(charLastName.text.Length > 0)
        {
            name = name + " " + charLastName.text;
        }

        // Example: first name "Ann" with an empty last name gives "Ann the Female Elf Mage".
        infoText.text = name + " the " + Gender + " " + Race + " " + CharacterClass;

        updateWardrobe();
    }


    /// <summary>
    /// Returns the stored stat, which already holds the class shift. An unknown stat is 0.
    /// </summary>
    int getStatCurrent(string stat)
    {
        int s = 0;
        stats.TryGetValue(stat, out s);
        return s;
    }

    int getStatMax(string stat)
    {
        // A stat missing from statsMax reads 0.
        int s = 0;
        statsMax.TryGetValue(stat, out s);
        return s;
    }

    /// <summary>
    /// Clicking an applied rune removes it; clicking any other rune applies it if affordable. The
    /// point changes here serve only the affordability test, because calculateStats recalculates
    /// the pool from scratch afterwards.
    /// </summary>
    public void RuneButton(string name)
    {
        if (runesApplied.Contains(name))
        {
            runesApplied.Remove(name);
            TraitManager.Runes.TryGetValue(name, out Rune runeData);
            if (runeData != null)
            {
                AvailablePoints += runeData.CreationCost;
            }
        }
        else
        {
            TraitManager.Runes.TryGetValue(name, out Rune runeData);
            if (runeData != null)
            {
                // Checked against the pool as it stands now. For example, with 4 points left, a
                // rune costing 5 is refused, the panel shows a message, and nothing is
                // recalculated.
                if (runeData.CreationCost > AvailablePoints)
                {
                    AttemptingPanel.SetActive(true);
                    AttemptingCloseButton.SetActive(true);
                    AttmeptingStausText.text = "You Cannot Afford This Rune";
                    return;
                }
                AvailablePoints -= runeData.CreationCost;
            }
            // A name not found in TraitManager.Runes is still added at no cost; calculateStats
            // then skips it.
            runesApplied.Add(name);
        }

        // Recomputes stats and points and may drop other applied runes whose requirements are no
        // longer met.
        calculateStats();
    }

    /// <summary>
    /// Empty race and class lists mean no limit. A required stat of 0 is skipped. Stats are the
    /// last computed values.
    /// </summary>
    public bool allowed(Rune runeData)
    {
        // Prohibitions are checked before requirements, and the first failing check returns false.
        if (runeData.ProhibitedRaces.Count > 0)
        {
            if (runeData.ProhibitedRaces.Contains(Race))
            {
                return false;
            }
        }
        if (runeData.ProhibitedClasses.Count > 0)
        {
            if (runeData.ProhibitedClasses.Contains(CharacterClass))
            {
                return false;
            }
        }
        if (runeData.RequiredRaces.Count > 0)
        {
            if (!runeData.RequiredRaces.Contains(Race))
            {
                return false;
            }
        }
        if (runeData.RequiredClasses.Count > 0)
        {
            if (!runeData.RequiredClasses.Contains(CharacterClass))
            {
                return false;
            }
        }
        // The comparison is strict-less-than, so meeting the value exactly passes. A Dwarf Fighter
        // with Strength 50 qualifies for a rune that requires 50.
        if (runeData.RequiredStrength != 0)
        {
            stats.TryGetValue("Strength", out int stat);
            if (stat < runeData.RequiredStrength)
            {
                return false;
            }
        }
        if (runeData.RequiredDexterity != 0)
        {
            stats.TryGetValue("Dexterity", out int stat);
            if (stat < runeData.RequiredDexterity)
            {
                return false;
            }
        }
        if (runeData.RequiredConstitution != 0)
        {
            stats.TryGetValue("Constitution", out int stat);
            if (stat < runeData.RequiredConstitution)
            {
                return false;
            }
        }
        if (runeData.RequiredIntelligence != 0)
        {
            stats.TryGetValue("Intelligence", out int stat);
            if (stat < runeData.RequiredIntelligence)
            {
                return false;
            }
        }
        if (runeData.RequiredSpirit != 0)
        {
            stats.TryGetValue("Spirit", out int stat);
            if (stat < runeData.RequiredSpirit)
            {
                return false;
            }
        }
        return true;
    }

    void updateWardrobe()
    {

    }

    public void CreateCharacter()
    {
        // The first name must be 3 to 15 ASCII letters. The last name is not checked here.
        if (charFirstName.text.Length < 3)
        {
            //name validation
            AttemptingPanel.SetActive(true);
            AttemptingCloseButton.SetActive(true);
            AttmeptingStausText.text = "First Name Is Not Long Enough";
            return;
        }

        if (charFirstName.text.Length > 15)
        {
            //name validation
            AttemptingPanel.SetActive(true);
            AttemptingCloseButton.SetActive(true);
            AttmeptingStausText.text = "First name is too long (maximum 15 characters).";
            return;
        }

        // Rejects spaces, digits, hyphens and non-ASCII letters. For example "Anne-Marie" and
        // "José" both fail.
        if (!Regex.IsMatch(charFirstName.text, @"^[A-Za-z]+$"))
        {
            //name validation
            AttemptingPanel.SetActive(true);
            AttemptingCloseButton.SetActive(true);
            AttmeptingStausText.text = "First name must only contain letters (A–Z, a–z), no spaces or special characters.";
            return;
        }

        AttemptingPanel.SetActive(true);
        // The close button is hidden while the request is pending, so the panel stays up until the
        // coroutine sets a result.
        AttemptingCloseButton.SetActive(false);
        AttmeptingStausText.text = "Attempting To Create Character...";

        // The rest of the flow runs asynchronously across frames in waitForCreationCompletion.
        StartCoroutine(waitForCreationCompletion());
    }

    public void finishCreateCharacter()
    {
        // If no object named "LobbyManager" exists, nothing is recorded.
        GameObject LobbyManagerObj = GameObject.Find("LobbyManager");
        if (LobbyManagerObj != null)
        {
            // The local record holds only identity fields and level 1. Runes and stat mods are
            // sent in the request but are not stored here.
            var newChar = new CharacterHandler.CharacterData
            {
                Race = Race,
                Class = CharacterClass,
                FirstName = charFirstName.text,
                LastName = charLastName.text,
                Gender = Gender,
                level = 1
            };
            LobbyManagerObj.GetComponent<LobbyManager>().characters.Add(newChar);
            LobbyManagerObj.GetComponent<LobbyManager>().UpdateCharacters();
            // The character is added before the list is refreshed, so the refresh shows the new
            // entry.
            LobbyManagerObj.GetComponent<LobbyManager>().CancelCreation();
        }
    }

    IEnumerator waitForCreationCompletion()
    {
        // The null-conditional gives null when there is no "NetworkManager" object; GetComponent
        // gives null when it has no SteamAuthenticator. In either case the else branch runs.
        SteamAuthenticator authenticator = GameObject.Find("NetworkManager")?.GetComponent<SteamAuthenticator>();
        if (authenticator != null)
        {
            //clear auth
            authenticator.characterCreated = false;
            // Both fields are reset before sending so that a result from an earlier attempt cannot
            // end the wait below at once.
            authenticator.creationStatus = "";

            //build runes
            string runes = "";

            // Each rune name is followed by "#". For example ["A", "B"] becomes "A#B#", and no
            // runes gives an empty string.
            foreach (string runeName in runesApplied)
            {
                runes = runes + runeName + "#";
            }

            try
            {
                // Sends the raw mods and the remaining pool with the choices, not the computed
                // stats.
                var requestObj = new SteamAuthenticator.CharacterCreateRequestMessage
                {
                    Race = Race,
                    Gender = Gender,
                    Class = CharacterClass,
                    FirstName = charFirstName.text,
                    LastName = charLastName.text,
                    runes = runes,
                    clientID = authenticator.steamClientID,
                    strMod = StrengthMod,
                    dexMod = DexterityMod,
                    conMod = ConstitutionMod,
                    intMod = IntelligenceMod,
                    spiMod = SpiritMod,
                    availablePoints = AvailablePoints
                };
                // If the client is not connected, nothing is sent and the panel can be closed.
                if (NetworkClient.active)
                {
                    NetworkClient.Send(requestObj);
                }
                else
                {
                    AttemptingCloseButton.SetActive(true);
                    AttmeptingStausText.text = "No Network Connection";
                    // Ends the coroutine without waiting, and the close button is shown again.
                    yield break;
                }
            }
            catch (Exception)
            {
                // After an exception the coroutine still goes on to wait for a reply below.
                Debug.Log("No Network Connection");
            }

            // Polls every half second until characterCreated is set to true.
            while (authenticator.characterCreated == false)
            {
                //sleep for a bit
                yield return new WaitForSeconds(0.5f);
            }

            // Any status other than these three ends the coroutine with the attempt text still
            // shown.
            switch (authenticator.creationStatus)
            {
                case "success":
                    finishCreateCharacter();
                    yield break;

                case "invalid name":
                    AttemptingCloseButton.SetActive(true);
                    AttmeptingStausText.text = "Name Selection Invalid";
                    yield break;

                case "failed":
                    AttemptingCloseButton.SetActive(true);
                    AttmeptingStausText.text = "Creation Failed";
                    yield break;
            }
        }
        else
        {
            // Reached when there is no NetworkManager object or it has no SteamAuthenticator.
            Debug.LogError("NO NETWORK MANAGER");
        }
    }
    public void increaseStat(string name)
    {
        // Blocks raising a stat when fewer than 1 point is left. Lowering is not limited by
        // points.
        if (AvailablePoints < 1)
        {
            return;
        }

        // Names are lowercase. An unknown name changes no mod but still recalculates.
        switch (name)
        {
            case "strength":
                StrengthMod++;
                break;
            case "dexterity":
                DexterityMod++;
                break;
            case "constitution":
                ConstitutionMod++;
                break;
            case "intelligence":
                IntelligenceMod++;
                break;
            case "spirit":
                SpiritMod++;
                break;
        }

        calculateStats();
    }
    public void decreaseStat(string name)
    {
        // Each mod stops at -5. For example, from -5 another decrease leaves it at -5. Each step
        // down returns one point on the next recalculation.
        switch (name)
        {
            case "strength":
                if (StrengthMod > -5)
                {
                    StrengthMod--;
                }
                break;
            case "dexterity":
                if (DexterityMod > -5)
                {
                    DexterityMod--;
                }
                break;
            case "constitution":
                if (ConstitutionMod > -5)
                {
                    ConstitutionMod--;
                }
                break;
            case "intelligence":
                if (IntelligenceMod > -5)
                {
                    IntelligenceMod--;
                }
                break;
            case "spirit":
                if (SpiritMod > -5)
                {
                    SpiritMod--;
                }
                break;
        }

        calculateStats();
    }
}
