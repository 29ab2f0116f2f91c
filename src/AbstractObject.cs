/*
 * Current and maximum health, mana and stamina, plus movement speed, each a Mirror SyncVar
 * replicated from server to clients.
 */
using UnityEngine;
using UnityEngine.Events;
using Mirror;

public class AbstractObject : NetworkBehaviour
{
	[SyncVar]
	public int healthCurrent;
	[SyncVar]
	public int healthMax;
	[SyncVar]
	public int manaCurrent;
	[SyncVar]
	public int manaMax;
	[SyncVar]
	public int staminaCurrent;
	[SyncVar]
	public int staminaMax;
	[SyncVar]
	public float movementSpeed;
}
