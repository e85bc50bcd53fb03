/*
 * Contract for a fighting opponent: taking typed hits, knockdown and recovery, knockout, winning
 * and starting a fight.
 */
using UnityEngine;

interface IEnemy {
	void TakeHit(float Dam, VelnenixBehaviour.HitType type);
	void Win();
	void KnockDown();
	void RecoverFromKnockDown();
	void KnockOut();
	void BeginFighting();
	float curHealth {get; set;}
	bool nKnockDown {get; set;}
	bool knockedDown {get; set;}
	VelnenixBehaviour.EnemyClass enemyClass {get; set;}
}
