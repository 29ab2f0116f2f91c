/*
 * Drives the character creation screen the way a player would, through host commands that click,
 * hover, leave, type and wait, and also by calling CharacterCreation's methods directly. It then
 * checks the texts, colours, button states and point totals the screen shows. Each test opens the
 * screen with OpenCreation, which starts the game with or without a signed-in Steam account and
 * then clicks NewCharacter. The naming test checks the server's account list, and it is the one
 * that opens the screen signed in. The point figures start from a pool of 30 that race prices,
 * runes and stat changes draw from.
 */
using System.Linq;
using Mirror;
using Mirror.Authenticators;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreationTests
{
    /// <summary>
    /// With steam, SignIn starts the game signed in and runs frames until the network client is
    /// active. Without it, the game starts with no Steam user and half a second passes. Either way
    /// NewCharacter is clicked and a tenth of a second passes before the CharacterCreation
    /// component is looked up on "Charcter platform".
    /// </summary>
    static CharacterCreation OpenCreation(bool steam)
    {
        if (steam) Harness.SignIn();
        else
        {
            Harness.StartGame(false);
            Host.Wait(0.5f);
        }
        Host.Command("click NewCharacter");
        Host.Command("wait 0.1");
        return Harness.Find<CharacterCreation>("Charcter platform");
    }

    /// <summary>
    /// Harness.Find calls GetComponent on the result of GameObject.Find, so a name that matches no
    /// object fails here with a null reference.
    /// </summary>
    static string Shown(string name) => Harness.Find<Text>(name).text;

    [Fact]
    public void Creation_screen_lists_runes_and_sets_race_class_stats_and_runes()
    {
        var creation = OpenCreation(false);
        var list = GameObject.Find("TraitList").transform;
        // There is one row per rune, and the list is 55 units tall per row, so 10 runes would give
        // a sizeDelta.y of 550.
        Assert.Equal(TraitManager.Runes.Count, list.childCount);
        Assert.Equal(55f * TraitManager.Runes.Count, list.GetComponent<RectTransform>().sizeDelta.y);
        var agile = GameObject.Find("Agile").transform;
        // Each row's Text components, in child order, hold the rune's name and then a second
        // value, which is 6 for Agile.
        Assert.Equal(new[] { "Agile", "6" }, agile.GetComponentsInChildren<Text>().Select(t => t.text));

        // Hovering puts the rune's full description in the panel's first child and makes the
        // panel's image fully opaque; leaving clears that text again.
        Host.Command("hover Agile");
        Assert.Equal(TraitManager.Runes["Agile"].ToFullString(), GameObject.Find("TraitDescriptionPanel").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(1f, Harness.Find<Image>("TraitDescriptionPanel").color.a);
        Host.Command("leave Agile");
        Assert.Equal("", GameObject.Find("TraitDescriptionPanel").transform.GetChild(0).GetComponent<Text>().text);

        // A rune click toggles it. The first click applies it, turns its image green and takes its
        // cost from the pool (30 to 26, so Blessed costs 4). The second click removes it and turns
        // the image white again.
        Host.Command("click Blessed");
        Assert.Equal(new[] { "Blessed" }, creation.runesApplied);
        Assert.Equal(Color.green, Harness.Find<Image>("Blessed").color);
        Assert.Equal("Avaiable: 26", Shown("AvailableDisplay"));
        Host.Command("click Blessed");
        Assert.Empty(creation.runesApplied);
        Assert.Equal(Color.white, Harness.Find<Image>("Blessed").color);

        // Dwarf then Female replaces the HumanMale model with a DwarfFemale one. The same choice
        // makes Rogue and Mage not interactable, and marks Born of the Ethyri red and not
        // interactable.
        Host.Command("click Dwarf");
        Host.Command("click Female");
        Assert.NotNull(GameObject.Find("DwarfFemale"));
        Assert.Null(GameObject.Find("HumanMale"));
        Assert.False(Harness.Find<Button>("Rogue").interactable);
        Assert.False(Harness.Find<Button>("Mage").interactable);
        Assert.Equal(Color.red, Harness.Find<Image>("Born of the Ethyri").color);
        Assert.False(Harness.Find<Button>("Born of the Ethyri").interactable);
        // Single steps move Dwarf Healer Strength from 40 to 42 and Spirit from 45 to 43. The pool
        // ends at 15, which is 30 less Dwarf's price of 15. The info line joins the first and last
        // name, gender, race and class.
        Host.Command("click Healer");
        Host.Command("click strength+");
        Host.Command("click strength+");
        Host.Command("click spirit-");
        Host.Command("type FirstName Ann");
        Host.Command("type LastName Lee");
        Host.Command("click spirit-");
        Assert.Equal("Strength: 42 / 110", Shown("StrengthDisplay"));
        Assert.Equal("Spirit: 43 / 100", Shown("SpiritDisplay"));
        Assert.Equal("Avaiable: 15", Shown("AvailableDisplay"));
        Assert.Equal("Ann Lee the Female Dwarf Healer", Shown("InfoText"));
    }

    [Fact]
    public void Race_prices_class_shifts_rune_costs_and_stat_floors_make_the_totals()
    {
        var creation = OpenCreation(false);
        // Each iteration expects 30 minus only that race's price, so UpdateRace replaces the
        // previous race's price rather than adding to it; Dwarf, for one, leaves 15.
        foreach (var (race, price) in new[] { ("Human", 0), ("Dwarf", 15), ("HalfGiant", 10), ("Vampire", 25), ("Irekei", 15), ("Shade", 10), ("Elf", 15) })
        {
            creation.UpdateRace(race);
            Assert.Equal(30 - price, creation.AvailablePoints);
        }
        creation.UpdateRace("Human");
        Assert.Equal(45, creation.stats["Strength"]);
        // Swapping Human to Mage lowers Strength from 45 to 35 and sets Intelligence to 45, and
        // the display shows Strength against a cap of 100.
        creation.SwapClass("Mage");
        Assert.Equal(35, creation.stats["Strength"]);
        Assert.Equal(45, creation.stats["Intelligence"]);
        Assert.Equal("Strength: 35 / 100", Shown("StrengthDisplay"));

        // Seven lowerings leave the modifier at -5 and return only 5 points (30 to 35), so the
        // last two lowerings stop at the stat's floor.
        for (int i = 0; i < 7; i++) creation.decreaseStat("dexterity");
        Assert.Equal(-5, creation.DexterityMod);
        Assert.Equal(35, creation.AvailablePoints);

        // Born of the Ethyri takes 10 points (35 to 25), brings Spirit to 50 and its cap to 105.
        // Clever then adds 5 Intelligence and raises that cap to 105 the same way.
        creation.RuneButton("Born of the Ethyri");
        Assert.Equal(25, creation.AvailablePoints);
        Assert.Equal(40 + 5 + 5, creation.stats["Spirit"]);
        Assert.Equal(105, creation.statsMax["Spirit"]);
        creation.RuneButton("Clever");
        Assert.Equal(45 + 5, creation.stats["Intelligence"]);
        Assert.Equal(105, creation.statsMax["Intelligence"]);
    }

    [Fact]
    public void A_rune_is_dropped_when_the_class_no_longer_allows_it_and_refused_when_too_dear()
    {
        var creation = OpenCreation(false);
        // Traveling Performer, taken as a Rogue, is dropped when the class becomes Fighter, and
        // its cost comes back, so the pool is the full 30 again.
        Host.Command("click Rogue");
        Host.Command("click Traveling Performer");
        Assert.Contains("Traveling Performer", creation.runesApplied);
        Host.Command("click Fighter");
        Assert.DoesNotContain("Traveling Performer", creation.runesApplied);
        Assert.Equal(30, creation.AvailablePoints);
        // True Faith is red under Fighter and turns white again once Healer is chosen.
        Assert.Equal(Color.red, Harness.Find<Image>("True Faith").color);
        Host.Command("click Healer");
        Assert.Equal(Color.white, Harness.Find<Image>("True Faith").color);
        Host.Command("click Fighter");

        // Each of the 27 raises costs one point here, taking the pool from 30 down to 3. That is
        // less than Blessed's cost of 4, so the click is refused: nothing is applied, and the
        // status panel shows the message with its Close button.
        for (int i = 0; i < 27; i++) Host.Command("click strength+");
        Assert.Equal(3, creation.AvailablePoints);
        Host.Command("click Blessed");
        Assert.Empty(creation.runesApplied);
        Assert.Equal("You Cannot Afford This Rune", Shown("AttemptingStatus"));
        Assert.NotNull(GameObject.Find("Close"));
    }

    [Fact]
    public void Creating_a_character_checks_the_name_asks_the_server_and_lists_it()
    {
        var creation = OpenCreation(true);
        // The three names are too short, over 15 letters, and holding a digit; each fails before
        // anything is created and puts its message in the status panel. Close must remove the
        // whole AttemptingPanel before the next try.
        foreach (var (name, message) in new[] { ("Al", "First Name Is Not Long Enough"), ("Abcdefghijklmnop", "First name is too long (maximum 15 characters)."), ("Ann1", "First name must only contain letters (A–Z, a–z), no spaces or special characters.") })
        {
            Host.Command("type FirstName " + name);
            Host.Command("click Create");
            Assert.Equal(message, Shown("AttemptingStatus"));
            Host.Command("click Close");
            Assert.Null(GameObject.Find("AttemptingPanel"));
        }
        // SignIn gave this account an empty list, so an empty list here shows that none of the
        // refused names reached the server.
        Assert.Empty(GameServer.accounts[Harness.SteamId]);

        Host.Command("click Elf");
        Host.Command("click Blessed");
        Host.Command("type FirstName Ann");
        Host.Command("type LastName Lee");
        // The 0.6 seconds cover the round trip to the server. After it, the server holds one Elf,
        // the creation screen is gone, and the first CharacterList row shows the name, the race
        // with its class and the level. The class is Fighter, as no class was clicked.
        Host.Command("click Create");
        Host.Command("wait 0.6");
        Assert.Equal("Elf", GameServer.accounts[Harness.SteamId].Single().Race);
        Assert.Null(GameObject.Find("CreationStuff"));
        Assert.Equal(new[] { "Ann Lee", "Elf : Fighter", "Level: 1" }, GameObject.Find("CharacterList").transform.GetChild(0).GetComponentsInChildren<Text>().Select(t => t.text));

        // A second attempt with the first name Ann is answered with Name Selection Invalid, and
        // the account still holds one character.
        Host.Command("click NewCharacter");
        Host.Command("type FirstName Ann");
        Host.Command("click Create");
        Host.Command("wait 0.6");
        Assert.Equal("Name Selection Invalid", Shown("AttemptingStatus"));
        Assert.NotNull(GameObject.Find("Close"));
        Assert.Single(GameServer.accounts[Harness.SteamId]);

        // A failure the server reports, and no connection at all, both leave the panel closable.
        Host.Command("click Close");
        // The server's handler for creation requests is swapped for one that answers every request
        // with status failed, which the client shows as Creation Failed.
        NetworkServer.RegisterHandler<SteamAuthenticator.CharacterCreateRequestMessage>((conn, msg) => conn.Send(new SteamAuthenticator.CharacterCreateResponseMessage { status = "failed" }));
        Host.Command("type FirstName Bea");
        Host.Command("click Create");
        Host.Command("wait 0.6");
        Assert.Equal("Creation Failed", Shown("AttemptingStatus"));
        Assert.NotNull(GameObject.Find("Close"));
        Host.Command("click Close");
        // With both client and server shut down, Create reports No Network Connection with no
        // frames run between the click and the check.
        NetworkClient.Shutdown();
        NetworkServer.Shutdown();
        Host.Command("click Create");
        Assert.Equal("No Network Connection", Shown("AttemptingStatus"));
        Assert.NotNull(GameObject.Find("Close"));
    }
}
