/*
 * Keeps player progress in the PreviewLabs PlayerPrefs store, aliased over Unity's own: name,
 * money, three combat stats and free string keys. Each getter returns a default when its key is
 * absent. Open, createDatabases and Close are empty, so no call order is required.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;


public class DAOLite {

	public DAOLite() {
	}
	
	public void Open () {
	}
	
	private void createDatabases () {
	}
	
	public void Close () {
	}
	
	public string getPlayerName () {
		return PlayerPrefs.GetString("PlayerName", "Koala Slayer");
	}
	
	public void setPlayerName (string PlayerName) {
		PlayerPrefs.SetString("PlayerName", PlayerName);
	}
	
	public int getMoney () {
		return PlayerPrefs.GetInt("Money", 0);
	}
	
	public void addMoney (int sum) {
		int _Money = PlayerPrefs.GetInt("Money", 0);
		
		int val = _Money + sum;
		
		// Money never goes below zero: a total of 30 with sum -50 gives -20, which is stored as 0.
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt("Money", val);
		
		PlayerPrefs.Flush();
	}
	
	/// <summary>
	/// Adds each field to the stored value instead of replacing it: with nothing saved, passing
	/// Health 5 stores 75.
	/// </summary>
	public void SetPlayerStats (VelnenixBehaviour.PlayerStats stats) {
		float health = PlayerPrefs.GetFloat("Health", 70.0f);
		float stamina = PlayerPrefs.GetFloat("Stamina", 70.0f);
		float dealDamage = PlayerPrefs.GetFloat("DealDamage", 1.5f);
		
		PlayerPrefs.SetFloat("Health", health + stats.Health);
		PlayerPrefs.SetFloat("Stamina", stamina + stats.Stamina);
		PlayerPrefs.SetFloat("DealDamage", dealDamage + stats.DealDamage);
		
		PlayerPrefs.Flush();
	}

	public VelnenixBehaviour.PlayerStats getPlayerStats () {
		
		VelnenixBehaviour.PlayerStats stats = new VelnenixBehaviour.PlayerStats();
		
		stats.Health = PlayerPrefs.GetFloat("Health", 70.0f);
		stats.Stamina = PlayerPrefs.GetFloat("Stamina", 70.0f);
		stats.DealDamage = PlayerPrefs.GetFloat("DealDamage", 1.5f);
		
		return stats;
	}
	
	public string GetKey (string Key)
	{
		// A key that was never set reads as an empty string.
		return PlayerPrefs.GetString(Key, string.Empty);
	}
	
	public void SetKey (string Key, string Value)
	{
		PlayerPrefs.SetString(Key, Value);
	}
	
}
