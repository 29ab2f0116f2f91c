/*
 * Holds a player's level, experience, names, race, class and profession as Mirror SyncVars, with
 * level 1, race Human and class Fighter by default.
 */
using Mirror;
using Steamworks;
using UnityEngine;

public class PlayerCharacter : NetworkBehaviour
{
    [SyncVar]
    public int level = 1;
    [SyncVar]
    public int experience;
    [SyncVar]
    public string firstName = "";
    [SyncVar]
    public string lastName = "";
    [SyncVar]
    public string playerRace = "Human";
    [SyncVar]
    public string playerClass = "Fighter";
    [SyncVar]
    public string playerProfession = "";

    public void loadCharacter()
    {
    }
}
