/*
 * Moves the players to the next "Respawn"-tagged object on each scene start, saving the index so
 * positions rotate: with three spawns a saved 2 wraps to 0, and the -1 default makes the first
 * visit use 0.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Spawner : VelnenixBehaviour {

	public GameObject playersObject;
	
	void Start () {
		SpawnPlayers();
	}
	
	void Update () {
	
	}
	
	void SpawnPlayers()
	{
		GameObject[] spawnPositions = GameObject.FindGameObjectsWithTag("Respawn");
		int sp = PlayerPrefs.GetInt("lastSpawnPosition", -1);
		sp++;
		
		if(sp > spawnPositions.Length - 1)
		{
			sp = 0;
		}
		
		playersObject.transform.position = spawnPositions[sp].transform.position;
		playersObject.transform.rotation = spawnPositions[sp].transform.rotation;

		PlayerPrefs.SetInt("lastSpawnPosition", sp);
		PlayerPrefs.Flush();
	}
}
