using UnityEngine;
using System;

/// <summary>
/// An opponent. After BeginFighting an Enemy acts every hitInterval: it hits theEnemy (the player)
/// while it has stamina, else blocks, regaining staminaDrain each interval until it is full. A
/// TrainingDummy never hits back. Knocked down, it neither hits nor takes hits.
/// </summary>
public class EnemyBehavior : VelnenixBehaviour, IEnemy {

	public GameObject theEnemy;
	public float hitInterval;
	public float Stamina;
	public float Health;
	public float dealDamage;
	public float blockCoef;
	public float staminaDrain = 4.0f;
	private float curStamina;
	private bool fighting;
	private bool blocking;

	public float curHealth {get; set;}
	public bool nKnockDown {get; set;}
	public bool knockedDown {get; set;}
	public EnemyClass enemyClass {get; set;}

	/// <summary>
	/// Health and Stamina are set after Instantiate, so the current values are filled here.
	/// </summary>
	void Start ()
	{
		curHealth = Health;
		curStamina = Stamina;
	}

	public void BeginFighting ()
	{
		fighting = true;

		if(enemyClass == EnemyClass.Enemy)
			InvokeRepeating("Act", hitInterval, hitInterval);
	}

	void Act ()
	{
		if(!fighting || knockedDown)
			return;

		if(!blocking && curStamina >= staminaDrain)
		{
			curStamina -= staminaDrain;
			theEnemy.GetComponent<PlayerBehavior>().TakeHit(dealDamage);
		}
		else
		{
			curStamina = Math.Min(Stamina, curStamina + staminaDrain);
			blocking = curStamina < Stamina;
		}
	}

	/// <summary>
	/// While blocking, only blockCoef of the damage is taken.
	/// </summary>
	public void TakeHit (float Dam, HitType type)
	{
		if(knockedDown)
			return;

		if(blocking)
			curHealth -= Dam * blockCoef;
		else
			curHealth -= Dam;
	}

	public void KnockDown ()
	{
		knockedDown = true;
	}

	/// <summary>
	/// Gets up with half its Health; the next empty health bar is a knock-out.
	/// </summary>
	public void RecoverFromKnockDown ()
	{
		knockedDown = false;
		curHealth = Health / 2;
		nKnockDown = true;
	}

	public void KnockOut ()
	{
		fighting = false;
	}

	public void Win ()
	{
		fighting = false;
	}
}
