/*
 * Enters the world with a chosen character and checks the loaded scene, point-to-point movement
 * and the orbiting camera. Every test starts from EnterWorld, which signs in with two characters,
 * selects the second, presses Play and waits before returning the local player. The later tests
 * then issue move, drag and scroll commands and check positions, angles and distances against
 * worked values.
 */
using System.Linq;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests
{
    static GameObject EnterWorld()
    {
        Harness.SignIn("Dwarf#Male#Healer#Ann#Lee#3", "Elf#Female#Mage#Bea#Moor#7");
        Host.Command("click Bea Moor");
        Host.Command("click Play");
        // The short wait gives the scene load and the player spawn time before localPlayer is
        // read.
        Host.Command("wait 0.2");
        return NetworkClient.localPlayer;
    }

    [Fact]
    public void Play_opens_the_world_with_the_chosen_character_as_local_player()
    {
        var player = EnterWorld();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("AssetData"));
        Assert.Null(GameObject.Find("LobbyStuff"));
        var zone = GameObject.Find("Zone").transform;
        Assert.Equal(new[] { "Sample Vale Terrain", "Sample Rock", "Sample Rock" }, Enumerable.Range(0, zone.childCount).Select(i => zone.GetChild(i).name));
        Assert.Equal("Sample Tower", GameObject.Find("StructureSpawn").transform.GetChild(0).name);
        var character = player.GetComponent<PlayerCharacter>();
        Assert.Equal(("Bea", "Moor", "Elf", "Mage", 7), (character.firstName, character.lastName, character.playerRace, character.playerClass, character.level));
        Assert.True(player.GetComponent<ThirdPersonCamera>().isLocalPlayer);
    }

    [Fact]
    public void Move_walks_the_player_at_its_speed_and_stops_at_the_point()
    {
        var player = EnterWorld();
        // The target is 5 units away in direction (0.6, 0, 0.8). Covering 2 to 3 units in 0.5 s
        // means a speed of 4 to 6 units per second, and the position must lie on the straight
        // line.
        Host.Command("move 3 0 4");
        Host.Wait(0.5f);
        float walked = Vector3.Distance(Vector3.zero, player.transform.position);
        Assert.InRange(walked, 2f, 3f);
        Assert.Equal(new Vector3(0.6f, 0, 0.8f) * walked, player.transform.position);
        // At 1.5 s even the slowest allowed speed covers 6 units, more than 5, so the player must
        // have stopped at the point and not overshot it.
        Host.Wait(1f);
        Assert.Equal(new Vector3(3, 0, 4), player.transform.position);
        Host.Wait(0.2f);
        Assert.Equal(new Vector3(3, 0, 4), player.transform.position);
    }

    [Fact]
    public void The_camera_orbits_and_zooms_around_the_player_within_its_limits()
    {
        var player = EnterWorld();
        var camera = Camera.main.transform;
        var orbit = player.GetComponent<ThirdPersonCamera>();
        Assert.Equal(5f, Vector3.Distance(camera.position, player.transform.position), 3);

        Host.Command("drag 2 -3");
        Assert.Equal(15f, camera.eulerAngles.x, 1);
        Assert.Equal(4f, camera.eulerAngles.y, 1);
        Host.Command("drag 0 -15");
        Assert.Equal(35f, camera.eulerAngles.x, 1);
        // Pitch is clamped: a large upward drag stops at 60, and a large downward one returns to
        // 15.
        Host.Command("drag 0 -100");
        Assert.Equal(60f, camera.eulerAngles.x, 1);
        Host.Command("drag 0 100");
        Assert.Equal(15f, camera.eulerAngles.x, 1);
        // Scrolling 0.2 shortens the distance from 5 to 4, so one scroll unit is 5 units of
        // distance. Scrolling 5 would give -21 and is clamped to 2, and scrolling -5 would give 27
        // and is clamped to 10.
        Host.Command("scroll 0.2");
        Assert.Equal(4f, Vector3.Distance(camera.position, player.transform.position), 3);
        Host.Command("scroll 5");
        Assert.Equal(2f, orbit.distance);
        Host.Command("scroll -5");
        Assert.Equal(10f, orbit.distance);

        // After the walk the camera keeps the last zoom of 10 around the new position, so it
        // follows the player and does not orbit a fixed point.
        Host.Command("move 3 0 4");
        Host.Wait(1.5f);
        Assert.Equal(10f, Vector3.Distance(camera.position, new Vector3(3, 0, 4)), 3);
    }
}
