/*
 * Belongs to the player's extra object: while the magnet bonus is on, any collider tagged
 * "Diamante" that stays inside its trigger is handed the player and flagged for attraction.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerIman : MonoBehaviour
{
	public Player player;
	private int contadorIman;

	public PlayerIman()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void OnTriggerStay(Collider c)
	{
		if (player.itemBonusIman && c.gameObject.tag == "Diamante")
		{
			((Diamante)c.gameObject.GetComponent(typeof(Diamante))).SetPlayer(player);
			((Diamante)c.gameObject.GetComponent(typeof(Diamante))).efectoIman = true;
		}
	}

	public virtual void Main()
	{
	}
}
