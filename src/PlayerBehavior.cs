using UnityEngine;
using System;

/// <summary>
/// The player's boxer. LeftArrow, RightArrow and UpArrow hit theEnemy; DownArrow held blocks and
/// refills staminaDrain stamina a second up to Stamina. Acts only between BeginFighting and Die or
/// EndMatch, and not while time stands still.
/// </summary>
public class PlayerBehavior : VelnenixBehaviour {

	public GameObject theEnemy;
	public float Health;
	public float Stamina;
	public float dealDamage;
	public float curHealth;
	public float curStamina;
	public bool EndMatch;
	private float blockCoef;
	private float staminaDrain;
	private bool fighting;
	private bool blocking;

	public void buildPlayer (PlayerStats stats)
	{
		Health = stats.Health;
		Stamina = stats.Stamina;
		dealDamage = stats.DealDamage;
		blockCoef = stats.BlockCoef;
		staminaDrain = stats.StaminaDrain;
		curHealth = Health;
		curStamina = Stamina;
	}

	public void BeginFighting ()
	{
		fighting = true;
	}

	public void Die ()
	{
		fighting = false;
	}

	void Update ()
	{
		blocking = false;

		if(!fighting || EndMatch || Time.timeScale == 0)
			return;

		blocking = Input.GetKey(KeyCode.DownArrow);

		if(blocking)
			curStamina = Math.Min(Stamina, curStamina + staminaDrain * Time.deltaTime);
		else if(Input.GetKeyDown(KeyCode.LeftArrow))
			Hit(HitType.LeftHit);
		else if(Input.GetKeyDown(KeyCode.RightArrow))
			Hit(HitType.RightHit);
		else if(Input.GetKeyDown(KeyCode.UpArrow))
			Hit(HitType.Uppercut);
	}

	/// <summary>
	/// A hit needs staminaDrain stamina and costs it.
	/// </summary>
	void Hit (HitType type)
	{
		if(curStamina < staminaDrain)
			return;

		curStamina -= staminaDrain;
		IEnemy enemy = (IEnemy) theEnemy.GetComponent(typeof (IEnemy));
		enemy.TakeHit(dealDamage, type);
	}

	/// <summary>
	/// While blocking, only blockCoef of the damage is taken.
	/// </summary>
	public void TakeHit (float Dam)
	{
		if(blocking)
			curHealth -= Dam * blockCoef;
		else
			curHealth -= Dam;
	}
}
