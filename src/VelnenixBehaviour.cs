/*
 * Gathers shared game data and helpers in one MonoBehaviour: enums, stat structs, story text, an
 * item catalogue and a per-opponent stats table. Player stats come through DAODb from the
 * PlayerPrefs store, and GetPlayerStats then fills two fixed values. Owned items live in a binary
 * file under persistentDataPath. SaveStruct writes that file and LoadStruct reads it, with a
 * binder that limits which types it may contain. Ads are shown or hidden only on Android.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class VelnenixBehaviour : MonoBehaviour {		
	
	/// <summary>
	/// Passed with the damage to IEnemy.TakeHit; the two evade values sit alongside the four punch
	/// kinds.
	/// </summary>
	public enum HitType {
		LeftHit,
		RightHit,
		DoubleHit,
		Uppercut,
		EvadeLeft,
		EvadeRight
	}
	
	public enum EnemyClass {
		TrainingDummy,
		Enemy
	}
	
	public enum Achievments {
		Rocky,
		Explorer
	}
	
	public enum ItemTypes {
		Health,
		Stamina,
		Deal_damage,
		Damage_threshold
	}
	
	/// <summary>
	/// A mutable value type, so the copy GetPlayerStats returns is independent and changing it
	/// alters nothing stored.
	/// </summary>
	public struct PlayerStats 
	{
		
		private float _dealDamage;
		private float _stamina;
		private float _health;
		private float _blockCoef;
		private float _staminaDrain;
		private int _level;
		
		public float DealDamage
		{
		    get
		    {
		        return _dealDamage;
		    }
		    set
		    {
		        _dealDamage = value;
		    }
		}
		
		public float Stamina
		{
		    get
		    {
		        return _stamina;
		    }
		    set
		    {
		        _stamina = value;
		    }
		}
		
		public float Health
		{
		    get
		    {
		        return _health;
		    }
		    set
		    {
		        _health = value;
		    }
		}

		public float BlockCoef
		{
		    get
		    {
		        return _blockCoef;
		    }
		    set
		    {
		        _blockCoef = value;
		    }
		}

		public float StaminaDrain
		{
		    get
		    {
		        return _staminaDrain;
		    }
		    set
		    {
		        _staminaDrain = value;
		    }
		}
		
	}
	
	/// <summary>
	/// Holds one opponent's combat numbers, name strings for its prefab, gloves and glasses, and
	/// the money it drops. Glasses stays null unless set, which happens only in the last table
	/// entry.
	/// </summary>
	public struct EnemyStats
	{
		
		private float _dealDamage;
		private float _stamina;
		private float _health;
		private float _blockCoef;
		private float _staminaDrain;
		private float _hitInterval;
		private string _enemyPrefab;
		private Gloves _gloves;
		private int _money;
		private string _glasses;
		
		public Gloves Gloves
		{
			get
			{
				return _gloves;
			}
			set
			{
				_gloves = value;
			}
		}
		
		public string EnemyPrefab
		{
			get 
			{
				return _enemyPrefab;
			}
			set 
			{
				_enemyPrefab = value;
			}
		}
		
		public float DealDamage {
		    get {
		        return _dealDamage;
		    }
		    set {
		        _dealDamage = value;
		    }
		}

		public float Stamina {
		    get {
		        return _stamina;
		    }
		    set {
		        _stamina = value;
		    }
		}

		public float Health {
		    get {
		        return _health;
		    }
		    set {
		        _health = value;
		    }
		}

		public float BlockCoef {
		    get {
		        return _blockCoef;
		    }
		    set {
		        _blockCoef = value;
		    }
		}

		public float StaminaDrain {
		    get {
		        return _staminaDrain;
		    }
		    set {
		        _staminaDrain = value;
		    }
		}

		public float HitInterval {
		    get {
		        return _hitInterval;
		    }
		    set {
		        _hitInterval = value;
		    }
		}

		public int DropMoney
		{
			get
			{
				return _money;
			}
			set
			{
				_money = value;
			}
		}
		
		public string Glasses
		{
			get
			{
				return _glasses;
			}
			set
			{
				_glasses = value;
			}
		}
	}
	
	public struct Gloves {
		private string _left;
		private string _right;
		
		public string Left
		{
			get
			{
				return _left;
			}
			set
			{
				_left = value;
			}
		}
		
		public string Right
		{
			get
			{
				return _right;
			}
			set
			{
				_right = value;
			}
		}
	}
			
	/// <summary>
	/// HideInInspector only hides the field; Unity still serializes a public string array, so a
	/// value saved earlier in a scene or prefab can replace this initializer.
	/// </summary>
	[HideInInspector]
	public string[] introStrings = new string[] {
		"It was a nice, summer evening. You were drinking beer in the local pub when a group of badly dressed animals began to act like jerks! \r\n" + 
		"You, as every self-respecting pub-hero, went to their table and asked them stop. But, oh dear, the leader of the company attacked you...",
	 			
		"Next evening, the loud company was back! This time the koala was not with them. You felt very upset about the beating last evening,\r\n" +
		"but stronger from the fight in the basement, so you decided to try your luck again. Again the company refused to behave and the panda attacked you..."
	};
	
	[HideInInspector]
	public string[] outroStrings = new string[] { 
		"Unfortunately you were beaten badly. But this didn't stop you, it just made you angrier. The bartender dragged you to the basement, \r\n" +
		"where, after you gained consciousness, you found a boxing bag. You decided to train...",
	 		
		"After you defeated the panda, the company left. The bartender was very impressed and gave you a key to the basement, to train at any time.\r\n" +
		"You also found $10 laying on the floor, they must have felt from the panda while you fought. Nice..."
	};
	
	/// <summary>
	/// Filled by the constructor with four entries, each carrying a Hash string, Price, Stats
	/// amount and PlayerLevel number.
	/// </summary>
	public List<Items> Goodies = new List<Items>();
	
	/// <summary>
	/// Unity creates MonoBehaviours itself and may run this constructor more than once and off the
	/// main thread, so it only adds to Goodies and calls no Unity API.
	/// </summary>
	public VelnenixBehaviour() {
		Goodies.Add(new Items()
		{
			Name = "Harder boxing gloves",
			Hash = "9715f8c2b06a03deabc582c482e432f6",
			Price = 50,
			Stats = 1.0f,
			Type = ItemTypes.Deal_damage,
			PlayerLevel = 2
		});
		
		Goodies.Add(new Items()
		{
			Name = "Brass knuckles",
			Hash = "cc887af29b002e75884df69b8b361f3b",
			Price = 100,
			Stats = 2.0f,
			Type = ItemTypes.Deal_damage,
			PlayerLevel = 5
		});
		
		Goodies.Add(new Items()
		{
			Name = "Serving plate",
			Hash = "e5357b2eb47b829b4c19ad18f382ee62",
			Price = 150,
			Stats = 0.5f,
			Type = ItemTypes.Damage_threshold,
			PlayerLevel = 5
		});
		
		Goodies.Add(new Items()
		{
			Name = "Horsehoe in the gloves",
			Hash = "cd30f566e5e558b110fa1200b8dff984",
			Price = 50,
			Stats = 1.0f,
			Type = ItemTypes.Deal_damage,
			PlayerLevel = 2
		});
	}
	
	/// <summary>
	/// Five entries read by position. Index 0 has Health and Stamina 270, far above the rest, and
	/// drops no money. The Panda prefab name appears at index 1 and again at index 4, the latter
	/// with higher numbers.
	/// </summary>
	[HideInInspector]
	public EnemyStats[] enemyLevelStats = new EnemyStats[] {
		new EnemyStats () { 	   
		   Health = 270.00f,    
		   Stamina = 270.00f,     
		   DealDamage = 2.00f,
		   HitInterval = 0.6f,
		   StaminaDrain = 4.0f,
		   BlockCoef = 0.3f,
			EnemyPrefab = "Koala",
			Gloves = new Gloves()
			{
				Left = "Boxing1Left",
				Right = "Boxing1Right"
			},
			DropMoney = 0
		},
		
		new EnemyStats () { 
		   Health = 72.00f,    
		   Stamina = 74.00f,     
		   DealDamage = 1.5f,
		   HitInterval = 0.6f,
		   StaminaDrain = 4.0f,
		   BlockCoef = 0.3f,
			EnemyPrefab = "Panda",
			Gloves = new Gloves()
			{
				Left = "PandaPawLeft",
				Right = "PandaPawRight"
			},
			DropMoney = 10
		},
		
				new EnemyStats () { 
		   Health = 82.00f,    
		   Stamina = 84.00f,     
		   DealDamage = 1.7f,
		   HitInterval = 0.6f,
		   StaminaDrain = 4.0f,
		   BlockCoef = 0.3f,
			EnemyPrefab = "Monkey",
			Gloves = new Gloves()
			{
				Left = "MonkeyPawLeft",
				Right = "MonkeyPawRight"
			},
			DropMoney = 12
		},
				new EnemyStats () { 
		   Health = 88.00f,    
		   Stamina = 100.00f,     
		   DealDamage = 1.9f,
		   HitInterval = 0.6f,
		   StaminaDrain = 4.0f,
		   BlockCoef = 0.3f,
			EnemyPrefab = "Pug",
			Gloves = new Gloves()
			{
				Left = "PugPawLeft",
				Right = "PugPawRight"
			},
			DropMoney = 30
		},
		
				new EnemyStats () { 
		   Health = 92.00f,    
		   Stamina = 110.00f,     
		   DealDamage = 2.1f,
		   HitInterval = 0.6f,
		   StaminaDrain = 4.0f,
		   BlockCoef = 0.3f,
			EnemyPrefab = "Panda",
			Gloves = new Gloves()
			{
				Left = "RedGloveLeft",
				Right = "RedGloveRight"
			},
			Glasses = "Classic",
			DropMoney = 30
		},
	};
	
	public static bool isDemo = true;
	
	/// <summary>
	/// Prints only in the Unity Editor on Windows. Inside this class the name hides
	/// UnityEngine.Debug, so its members need the full prefix here.
	/// </summary>
	public void Debug (object Message)
	{	
		if (Application.platform == RuntimePlatform.WindowsEditor) 
		{
			print(Message);
		}
	}
	
	/// <summary>
	/// Storage keeps only Health, Stamina and DealDamage, which default to 70, 70 and 1.5. The
	/// other two fields are set to the enemy table's values.
	/// </summary>
	public PlayerStats GetPlayerStats ()
	{
		DAODb database = new DAODb();
		
		PlayerStats stats = database.getPlayerStats();
		stats.StaminaDrain = 4.0f;
		stats.BlockCoef = 0.3f;
		
		return stats;
	}
	
	public int GetPlayerLevel()
	{
		// Returns 1 when no level has been saved.
		return PlayerPrefs.GetInt("PlayerLevel", 1);
	}
	
	public void SetPlayerLevel (int level)
	{
		PlayerPrefs.SetInt ("PlayerLevel", level);
		PlayerPrefs.Flush();
	}
	
	public List<Items> GetPlayerItems ()
	{
		// With no items file yet this is an empty list, not null.
		return LoadStruct<Items>("items");
	}
	
	/// <summary>
	/// Writes to key plus ".bin" under persistentDataPath; FileMode.Create replaces any old file. T
	/// must be Serializable. An IOException is thrown again, so the caller learns the save failed.
	/// </summary>
	public void SaveStruct<T>(string key, List<T> list)
	{
		try
		{
			using (Stream stream = File.Open(Application.persistentDataPath + "/" + key + ".bin", FileMode.Create))
			{
				BinaryFormatter bin = new BinaryFormatter();
	     		// Writes the whole list as one object graph, including each element's private
	     		// fields; LoadStruct reads it back only if every recorded type passes
	     		// StructListBinder.
	     		bin.Serialize(stream, list);
			}
		}
		catch(IOException ex)
		{
			throw ex;
		}
	}
	
	/// <summary>
	/// Returns an empty list when key.bin does not exist. A disallowed type raises
	/// SerializationException, which the IOException catch below does not handle, so it reaches the
	/// caller.
	/// </summary>
	public List<T> LoadStruct<T>(string key)
	{
		try
		{
			if (!File.Exists(Application.persistentDataPath + "/" + key + ".bin"))
			{
				return new List<T>();
			}
			
			Stream stream = File.Open(Application.persistentDataPath + "/" + key + ".bin", FileMode.Open);
			
			using (stream)
     		{
				BinaryFormatter bin = new BinaryFormatter();
				bin.Binder = new StructListBinder<T>();

				// The cast throws InvalidCastException when the top-level object is an allowed
				// type other than List<T>, such as a single T or a T[].
				return (List<T>)bin.Deserialize(stream);
			}
		}
		catch(IOException ex)
		{
			throw ex;
		}
	}
	
	/// <summary>
	/// Accepts a type named in the stream only if it is List&lt;T&gt;, T, T[], any enum, any
	/// primitive or string. Anything else throws, including names that cannot be resolved. For T =
	/// Items, a saved List&lt;Items&gt; passes, since Items holds only strings, an enum, a float
	/// and ints.
	/// </summary>
	private sealed class StructListBinder<T> : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			
			if (type != null && (type == typeof(List<T>) || type == typeof(T) || type == typeof(T[]) || type.IsEnum || type.IsPrimitive || type == typeof(string)))
			{
				return type;
			}
			
			throw new SerializationException("Unexpected type in saved data: " + typeName);
		}
	}
	
	/// <summary>
	/// BinaryFormatter stores the private fields by name, not the properties, so renaming or
	/// removing a field can stop earlier files from loading.
	/// </summary>
	[System.Serializable]
	public struct Items
	{
		private string _hash;
		private string _name;
		private ItemTypes _type;
		private float _stats;
		private int _price;
		private int _playerLevel;
		
		public string Hash
		{
			get
			{
				return _hash;
			}
			set
			{
				_hash = value;
			}
		}
		
		public string Name
		{
			get 
			{
				return _name;
			}
			set 
			{
				_name = value;
			}
		}

		public ItemTypes Type {
		    get {
		        return _type;
		    }
		    set {
		        _type = value;
		    }
		}
		
		public float Stats {
		    get {
		        return _stats;
		    }
		    set {
		        _stats = value;
		    }
		}
		
		public int Price
		{
			get
			{
				return _price;
			}
			set
			{
				_price = value;
			}
		}
		
		public int PlayerLevel
		{
			get
			{
				return _playerLevel;
			}
			set
			{
				_playerLevel = value;
			}
			
		}
	}
	
	public void StartAds ()
	{
		// Does nothing on any platform other than Android, as StopAds below does.
		if (Application.platform == RuntimePlatform.Android)
		{
			AdMobUnityPlugin.ShowAds();
		}
	}
	
	public void StopAds ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AdMobUnityPlugin.HideAds();
		}
	}
}
