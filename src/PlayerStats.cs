/*
 * Holds five character attributes, each as a base, max and modded integer, in Mirror SyncVars so
 * values set on the server reach clients; nothing here derives the max or modded values from the
 * base.
 */
using Mirror;
using UnityEngine;

public class PlayerStats : NetworkBehaviour
{
    [SyncVar]
    public int strength;
    [SyncVar]
    public int strengthMax;
    [SyncVar]
    public int strengthModded;
    [SyncVar]
    public int dexterity;
    [SyncVar]
    public int dexterityMax;
    [SyncVar]
    public int dexterityModded;
    [SyncVar]
    public int constitution;
    [SyncVar]
    public int constitutionMax;
    [SyncVar]
    public int constitutionModded;
    [SyncVar]
    public int intelligence;
    [SyncVar]
    public int intelligenceMax;
    [SyncVar]
    public int intelligenceModded;
    [SyncVar]
    public int spirit;
    [SyncVar]
    public int spiritMax;
    [SyncVar]
    public int spiritModded;

}
