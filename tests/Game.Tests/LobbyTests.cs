/*
 * Drives the game through Harness and Host to check the lobby: the delayed Steam sign-in, the
 * error path when Steam is absent, and the character list, selection and creation form. Each test
 * starts the game, advances simulated time with Host.Wait or acts through text commands such as
 * "click" and "type", then looks up scene objects by name and asserts on them. Visible lobby state
 * is read from UI objects, and sign-in state from NetworkClient and GameServer.accounts.
 */
using System.Linq;
using Mirror;
using Mirror.Authenticators;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void Steam_user_is_shown_and_signed_in_about_five_seconds_after_start()
    {
        // The argument picks whether Steam is available; the next test passes false for the
        // missing-Steam path.
        Harness.StartGame(true);
        Host.Wait(1f);
        Assert.Equal("Player1", Harness.Find<Text>("SteamUsername").text);
        Assert.Equal(Harness.SteamId, Harness.Find<Text>("SteamID").text);
        var avatar = Harness.Find<RawImage>("SteamAvatar").texture;
        Assert.Equal(64, avatar.width);
        Assert.NotNull(GameObject.Find("LobbyStuff"));
        // At one second the profile is already shown but no connection exists yet.
        Assert.False(NetworkClient.active);

        // This brings the total to 5.5 seconds, just past the point where sign-in is expected.
        Host.Wait(4.5f);
        Assert.True(NetworkClient.active);
        Assert.True(GameServer.accounts.ContainsKey(Harness.SteamId));
        var authenticator = Harness.Find<SteamAuthenticator>("NetworkManager");
        Assert.Equal(Harness.SteamId, authenticator.username);
        Assert.Equal("08eca2ddb167aa8e9ecedbe29b6f8563", authenticator.password);
        Assert.Null(GameObject.Find("SteamErrorPanel"));
        // The user, and so the avatar, is fetched once.
        Assert.Same(avatar, Harness.Find<RawImage>("SteamAvatar").texture);
    }

    [Fact]
    public void Without_Steam_the_error_panel_shows_and_no_connection_is_made()
    {
        Harness.StartGame(false);
        // Six seconds is past the 5.5 seconds that were enough to connect in the first test, so no
        // connection here is not a matter of waiting too little.
        Host.Wait(6f);
        Assert.NotNull(GameObject.Find("SteamErrorPanel"));
        Assert.False(NetworkClient.active);
        Assert.Empty(GameServer.accounts);
    }

    [Fact]
    public void Lobby_lists_the_characters_selects_one_and_opens_and_cancels_creation()
    {
        // Each entry holds race, gender, class, first name, last name and level separated by '#'.
        // The second row's texts and the ElfFemale model bear this out.
        Harness.SignIn("Dwarf#Male#Healer#Ann#Lee#3", "Elf#Female#Mage#Bea#Moor#7");
        var lobby = Harness.Find<LobbyManager>("LobbyManager");
        var list = GameObject.Find("CharacterList").transform;
        Assert.Equal(2, list.childCount);
        Assert.Equal(new[] { "Bea Moor", "Elf : Mage", "Level: 7" }, list.GetChild(1).GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal(270f, list.GetComponent<RectTransform>().sizeDelta.y);
        // With no click yet, the first entry is selected and its race and gender model is shown.
        Assert.Equal("Ann", lobby.selectedCharacter.FirstName);
        Assert.NotNull(GameObject.Find("DwarfMale"));
        Assert.NotNull(GameObject.Find("Play"));

        // The list is rebuilt once per reload, not every frame.
        var first = list.GetChild(0);
        Host.Wait(0.2f);
        Assert.Same(first, list.GetChild(0));

        // A row is clicked by its displayed full name; selecting it swaps the preview model rather
        // than adding one.
        Host.Command("click Bea Moor");
        Assert.Equal("Bea", lobby.selectedCharacter.FirstName);
        Assert.NotNull(GameObject.Find("ElfFemale"));
        Assert.Null(GameObject.Find("DwarfMale"));

        Host.Command("click NewCharacter");
        Assert.Null(GameObject.Find("LobbyStuff"));
        Host.Command("click Vampire");
        Host.Command("type FirstName Cyd");
        Assert.Equal("Vampire", Harness.Find<CharacterCreation>("Charcter platform").Race);
        // Cancel must return to the lobby and reset the form even though Vampire and a first name
        // were entered.
        Host.Command("click Cancel");
        Assert.NotNull(GameObject.Find("LobbyStuff"));
        Assert.Null(GameObject.Find("CreationStuff"));
        // The true argument also finds inactive components, which is needed because CreationStuff
        // is hidden after Cancel.
        var creation = lobby.CreationStuff.GetComponentsInChildren<CharacterCreation>(true)[0];
        Assert.Equal("Human", creation.Race);
        Assert.Equal("", creation.charFirstName.text);
        Assert.Equal(30, creation.AvailablePoints);
    }
}
