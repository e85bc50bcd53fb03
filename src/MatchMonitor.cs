/*
 * Runs one fight scene as a state machine driven by flags set in Awake, Update, OnGUI and several
 * coroutines. Awake spawns or finds the two fighters, builds the player from saved stats, and
 * either starts the countdown at once or leaves startScreen up so OnGUI shows the intro and, past
 * level 1, the item market. Update watches both health values to trigger a knockdown, knockout or
 * loss, and starts EndGame, which settles money and raises drawEndText or drawEndScreen for OnGUI.
 * Time.timeScale is forced to 0 whenever startScreen or pauseGame is set, which also stalls every
 * WaitForSeconds here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class MatchMonitor : VelnenixBehaviour {

	public GUITexture pauseTrigger;
	public bool inBasement;
	public GUISkin skin;
	public bool imRich;
	private bool startScreen = true;
	private int btnCount = 3;
	public GameObject enemyObject;
	public GameObject playerObject;

	private IEnemy enemy;
	private PlayerBehavior player;
	private bool endGame;
	private bool pauseGame;
	private bool win;

	private bool drawEndScreen;
	private GameObject cooldownText;
	private Camera mainCamera;
	private int availableMoney;
	private PlayerStats playerStats;
	/// <summary>
	/// Market spending, stored as a negative amount: buying the whiskey and the milk shake leaves
	/// -20. EndGame adds it to the saved money once the match ends.
	/// </summary>
	private int subtractSum;
	public float cooldownOffsetX = 10;
	public float cooldownOffsetY = 10;
	private float buttonWidth;
	private float buttonHeight;
	private float menuTopOffset;
	private string[] EnemyNames = new string[] { "Koala", "Panda", "Monkey", "Pug" };
	private bool careerMode = true;
	private List<Items> playerItems;
	private bool drawEndText;
	private bool IsdrawMarket;
	/// <summary>
	/// Seconds the enemy stays down after a knockdown, and BeginMatchCounter the seconds before the
	/// fight starts; both count down in place.
	/// </summary>
	private int KnockoutCooldownCounter = 5;
	private int BeginMatchCounter = 3;
	private string dbg = string.Empty;

	[HideInInspector]public Vector2 scrollPosition = Vector2.zero;
	
	/// <summary>
	/// InitPlayers or InitPlayersCareer must run before the GetComponent lookups, because they set
	/// enemyObject and playerObject; createGUITexts must run before BeginMatch, which writes to
	/// cooldownText.
	/// </summary>
	void Awake ()
	{
		StopAds();
		careerMode = PlayerPrefs.GetBool("career");

		// Career mode applies only in BarScene; anywhere else the saved flag is overridden and a
		// random opponent is used.
		if(careerMode && Application.loadedLevelName == "BarScene")
			InitPlayersCareer();
		else
		{
			careerMode = false;
			InitPlayers();
		}
		
		createGUITexts();
		enemy = (IEnemy) enemyObject.GetComponent(typeof (IEnemy));
		player = (PlayerBehavior) playerObject.GetComponent(typeof (PlayerBehavior));
		mainCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
		initPlayerStats();
		
		// Basement and non-career matches skip the intro and market and start the countdown at
		// once.
		if(inBasement || !careerMode)
		{
			StartCoroutine(BeginMatch());
			startScreen = false;
		}

		buttonWidth = Screen.width * 0.4f;
        buttonHeight = buttonWidth * 0.197f;
		// Centres btnCount buttons with 1px gaps: at 800x480, buttonWidth is 320, buttonHeight
		// 63.04, so the menu starts at 240 - (189.12 + 3) / 2 ≈ 143.9.
		menuTopOffset = Screen.height / 2 - ((buttonHeight * btnCount) + btnCount) / 2;
	}

	/// <summary>
	/// Picks a random opponent prefab, or the scene's TrainingDummy in the basement, and links each
	/// fighter to the other through theEnemy.
	/// </summary>
	void InitPlayers()
	{
		GameObject enemyObj;
		GameObject pl = GameObject.Find("Player");
		PlayerBehavior playerBehavior = pl.GetComponent<PlayerBehavior>();
		
		if(isDemo)
			EnemyNames = new string[] { "Koala", "Panda" };
		
		if(!inBasement)
		{
			// Random.Range with ints excludes the upper bound, so every name in EnemyNames can be
			// picked.
			int enIndex = UnityEngine.Random.Range(0, EnemyNames.Length);
			enemyObj = (GameObject) Instantiate(Resources.Load("Prefabs/"+ EnemyNames[enIndex], typeof(GameObject)));
			enemyObj.name = EnemyNames[enIndex];
			EnemyBehavior e = enemyObj.GetComponent<EnemyBehavior>();
			
			e.theEnemy = pl;
			e.hitInterval = 0.6f;
			e.Stamina = 70f;
			e.Health = 70f;
			e.dealDamage = 1.5f;
			e.blockCoef = 0.3f;
			// Parenting under EnemyContainer with zeroed local position and rotation gives the
			// enemy the container's placement.
			GameObject enemyContainer = GameObject.Find("EnemyContainer");
			enemyObj.transform.parent = enemyContainer.transform;
			enemyObj.transform.localPosition = Vector3.zero;
			enemyObj.transform.localRotation = Quaternion.identity;
			playerBehavior.theEnemy = enemyObj;
		}
		else
		{
			enemyObj = GameObject.Find("TrainingDummy");
		}
		playerObject = pl;
		enemyObject = enemyObj;
		
		// Pauses only the audio sources that exist at this moment.
		if(PlayerPrefs.GetInt("mute") == 1)
		{
			AudioSource[] audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource aud in audioSources) 
				aud.Pause();
		}
	}
	
	/// <summary>
	/// Reads the opponent's prefab and stats from enemyLevelStats at index level - 1; if the level
	/// is beyond the table, it falls back to a Koala with the same default stats as InitPlayers.
	/// </summary>
	void InitPlayersCareer()
	{
		GameObject enemyObj;
		GameObject pl = GameObject.Find("Player");
		PlayerBehavior playerBehavior = pl.GetComponent<PlayerBehavior>();
		EnemyBehavior e;
		
		if(!inBasement)
		{
			Debug("Player level: "+ GetPlayerLevel());
			
			if(enemyLevelStats.Length >= GetPlayerLevel())
			{
				enemyObj = (GameObject) Instantiate(Resources.Load("Prefabs/"+ enemyLevelStats[GetPlayerLevel() - 1].EnemyPrefab, typeof(GameObject)));
				enemyObj.name = enemyLevelStats[GetPlayerLevel() - 1].EnemyPrefab;
				e = enemyObj.GetComponent<EnemyBehavior>();

				e.theEnemy = pl;
				e.hitInterval = enemyLevelStats[GetPlayerLevel() - 1].HitInterval;
				e.Stamina = enemyLevelStats[GetPlayerLevel() - 1].Stamina;
				e.Health = enemyLevelStats[GetPlayerLevel() - 1].Health;
				e.dealDamage = enemyLevelStats[GetPlayerLevel() - 1].DealDamage;
				e.blockCoef = enemyLevelStats[GetPlayerLevel() - 1].BlockCoef;
			}
			else
			{
				enemyObj = (GameObject) Instantiate(Resources.Load("Prefabs/Koala", typeof(GameObject)));
				enemyObj.name = "Koala";
				e = enemyObj.GetComponent<EnemyBehavior>();
				
				e.theEnemy = pl;
				e.hitInterval = 0.6f;
				e.Stamina = 70f;
				e.Health = 70f;
				e.dealDamage = 1.5f;
				e.blockCoef = 0.3f;
			}
			
			GameObject enemyContainer = GameObject.Find("EnemyContainer");
			enemyObj.transform.parent = enemyContainer.transform;
			enemyObj.transform.localPosition = Vector3.zero;
			enemyObj.transform.localRotation = Quaternion.identity;
			playerBehavior.theEnemy = enemyObj;
		}
		else
		{
			enemyObj = GameObject.Find("TrainingDummy");
		}
		playerObject = pl;
		enemyObject = enemyObj;
		
		if(PlayerPrefs.GetInt("mute") == 1)
		{
			AudioSource[] audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource aud in audioSources) 
				aud.Pause();
		}
	}
	
	/// <summary>
	/// With imRich the wallet shows a fixed large amount, and EndGame skips writing purchases back,
	/// so saved money stays unchanged.
	/// </summary>
	void initPlayerStats()
	{
		DAODb database = new DAODb();
		
		if(imRich)
			availableMoney = 99999999;
		else
			availableMoney = database.getMoney();

		playerStats = GetPlayerStats();
		playerItems = GetPlayerItems();
		
		player.buildPlayer(playerStats);	
	}
	
	/// <summary>
	/// Sets IsdrawMarket so OnGUI keeps calling this every frame while startScreen is true, and
	/// freezes time until the match begins.
	/// </summary>
	void drawMarket()
	{
		StopAds();
		IsdrawMarket = true;
		Time.timeScale = 0;
		GUI.Box( new Rect(0,0,Screen.width, Screen.height), string.Empty);
		GUI.BeginGroup( new Rect(0, 0, Screen.width, Screen.height) );

		if(GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, 25, buttonWidth, buttonHeight), "Begin match"))
		{
			// A visible cooldown label means a countdown is already running, so a second
			// BeginMatch is not started.
			if(!cooldownText.guiText.enabled)
				StartCoroutine(BeginMatch());
            
			startScreen = false;
		}	

		GUI.BeginGroup(new Rect(0, buttonHeight + 30, Screen.width, 500));
		GUI.Label( new Rect(0, 0, Screen.width, 24), "Player profile");
		GUI.Label( new Rect(0, 35, Screen.width, 24), availableMoney +"$ in your wallet");
		GUI.Label( new Rect(0, 59, Screen.width, 24), "Health: "+ player.Health);
		GUI.Label( new Rect(0, 83, Screen.width, 24), "Stamina: "+ player.Stamina);
		GUI.Label( new Rect(0, 107, Screen.width, 24), "Deal damage: "+ player.dealDamage);	
		GUI.EndGroup();
		GUI.Label(  new Rect(Screen.width / 2 - 150, 210, 300, 225), "Buy items");

		// The content area is four screens tall so the item list can scroll past the visible
		// rectangle.
		scrollPosition = GUI.BeginScrollView (new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + 190, buttonWidth + 10, Screen.height - (buttonHeight + 220)), scrollPosition,  new Rect(0, 0, buttonWidth - 10, Screen.height * 4));

		// The three drinks change only the current player values and are not added to playerItems,
		// so they are offered every time.
		if(GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "$10 Wiskey - temporary effect +10 stamina") && availableMoney - 10 >= 0)
		{
			subtractSum += -10;
			availableMoney += -10;
			player.Stamina += 10;
			player.curStamina = player.Stamina;
		}
		if(GUI.Button(new Rect(0, buttonHeight * 1 + 1, buttonWidth, buttonHeight), "$10 Milk shake - temporary effect +10 health") && availableMoney - 10 >= 0)
		{
			subtractSum += -10;
			availableMoney += -10;
			player.Health += 10;
			player.curHealth = player.Health;
		}
		if(GUI.Button(new Rect(0, buttonHeight * 2 + 2, buttonWidth, buttonHeight), "$10 Beer - temporary effect +0.5 Deal damage") && availableMoney - 10 >= 0)
		{
			subtractSum += -10;
			availableMoney += -10;
			player.dealDamage += 0.5f;
		}
		
		int lineNum = 3;
		// Except uses default equality and drops duplicates, so every item already in playerItems
		// is hidden from the list.
		IEnumerable<Items> notPurchased = Goodies.Except(playerItems);

		foreach(Items item in notPurchased)
		{
			// Rows continue after the three drinks with a 1px gap each: row 3 starts at 3 *
			// buttonHeight + 3.
			if(GUI.Button(new Rect(0, lineNum * buttonHeight + (1 * lineNum), buttonWidth, buttonHeight), 
				"$"+ item.Price +" "+ item.Name +" +"+ item.Stats +" "+ item.Type.ToString().Replace('_', ' ')) && availableMoney - item.Price >= 0)
			{
				subtractSum += -item.Price;
				availableMoney += -item.Price;
				switch(item.Type)
				{
					case ItemTypes.Deal_damage:
						player.dealDamage += item.Stats;
						break;
					case ItemTypes.Health:
						player.Health += item.Stats;
						break;
					case ItemTypes.Stamina:
						player.Stamina += item.Stats;
						break;
				}
				// Saving the owned list here keeps a bought item out of later markets, even if the
				// match is abandoned.
				playerItems.Add(item);
				SaveStruct("items", playerItems);
			}
			lineNum++;
		}
		GUI.EndScrollView();
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Touch pause works only on Android and iPhone; keyboard Escape is handled in OnGUI.
	/// </summary>
	void Update ()
	{
		if(((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)))
		{
			if(Input.touchCount>0)
			{   
				for(int i=0; i < Input.touchCount; i++)
				{   
					Touch touch = Input.GetTouch(i);
					if(pauseTrigger.HitTest(touch.position) && touch.phase == TouchPhase.Ended) 
						pauseGame = true;
				}
			}
		}
		
		// The enemy is only knocked down while the player has more than 30% health and it is not
		// already down: 21 of 70 health gives exactly 30, which ends in a knockout.
		if(enemy.curHealth <= 0)
		{
			float playerHealth = player.curHealth / player.Health * 100;

			if(playerHealth > 30 && !enemy.nKnockDown)
			{
				enemy.KnockDown();
				player.curStamina = player.Stamina;
				// The label check stops Update from starting a second knockdown countdown on each
				// following frame.
				if(!cooldownText.guiText.enabled)
					StartCoroutine(KnockoutCooldown());
			}
			else
			{
				Debug("Enemy is Dead");
				enemy.KnockOut();
				player.EndMatch = true;
				playerWon();
				// Update keeps reaching this branch every frame, so EndGame is started repeatedly;
				// only the first run sees endGame still false and saves money.
				StartCoroutine(EndGame());
				endGame = true;
			}
		}
		
		if(player.curHealth <= 0)
		{
			Debug("Player is dead!");
			enemy.Win();
			player.EndMatch = true;
			player.Die();
			win = false;
			StartCoroutine(EndGame());
			endGame = true;	
		}
		
		// Setting timeScale every frame keeps menus frozen regardless of what coroutines set in
		// between.
		if(pauseGame || startScreen)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}
	
	/// <summary>
	/// Shows "05" down to "00" once per scaled second, then gets the enemy up and hides the label.
	/// </summary>
	IEnumerator KnockoutCooldown() 
	{
		cooldownText.guiText.enabled = true;
		cooldownText.guiText.text = "0"+ KnockoutCooldownCounter.ToString();

		float _posX = Screen.width / 2;
		float _posY = Screen.height / 2;

		cooldownText.guiText.pixelOffset = new Vector2(_posX, _posY);
		
		while(KnockoutCooldownCounter > 0)
		{
			// Tweens a Vector2 whose x becomes the font size (44 to 1200) and y the alpha (1 to
			// 0), so each digit grows and fades within 0.8 seconds.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(44, 1), "to", new Vector2(1200, 0), "time", 0.8f, "onupdate", "UpdateCooldownText", "oncomplete", "UpdateCooldownTextComplete", "easetype", iTween.EaseType.easeOutCubic));
			
			yield return new WaitForSeconds(1);
			KnockoutCooldownCounter--;
			cooldownText.guiText.text = "0" + KnockoutCooldownCounter.ToString();
			
		}
		enemy.RecoverFromKnockDown();
		cooldownText.guiText.enabled = false;
	}
	
	/// <summary>
	/// In the basement only the player starts fighting and no countdown is shown; otherwise it
	/// counts "03" to "00", then starts both fighters.
	/// </summary>
	IEnumerator BeginMatch()
	{
		StartAds();

		if(inBasement)
		{
			Time.timeScale = 1;
			player.BeginFighting();
			yield return null;
		}
		else
		{

			cooldownText.guiText.text = "0"+ BeginMatchCounter.ToString();
			cooldownText.guiText.enabled = true;

			float _posX = Screen.width / 2;
			float _posY = Screen.height / 2;
			cooldownText.guiText.pixelOffset = new Vector2(_posX, _posY);
			
			while(BeginMatchCounter > 0)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(44, 1), "to", new Vector2(1200, 0), "time", 0.8f, "onupdate", "UpdateCooldownText", "oncomplete", "UpdateCooldownTextComplete", "easetype", iTween.EaseType.easeOutCubic));
				
				yield return new WaitForSeconds(1);
				BeginMatchCounter--;
				cooldownText.guiText.text = "0" + BeginMatchCounter.ToString();
			}
			Time.timeScale = 1;
			cooldownText.guiText.enabled = false;
			enemy.BeginFighting();
			player.BeginFighting();
		}
	}
	
	/// <summary>
	/// Shifts the label left by half its size and up by size / 1.5 to keep the growing digit
	/// roughly centred: at 44 that is w/2 - 22 and h/2 + 29.3.
	/// </summary>
	void UpdateCooldownText(Vector2 newSize)
	{
		float _posX = Screen.width / 2 - newSize.x / 2;
		float _posY = Screen.height / 2 + (newSize.x / 1.5f);
		cooldownText.guiText.pixelOffset = new Vector2(_posX, _posY);
		cooldownText.guiText.fontSize = (int)newSize.x;
		Color color = cooldownText.guiText.material.color;
		color.a = newSize.y;
		cooldownText.guiText.material.color = color;
	}
	
	void UpdateCooldownTextComplete()
	{
		cooldownText.guiText.fontSize = 44;
	}
	
	/// <summary>
	/// The label is created hidden and reused by both countdowns; UpdateCooldownTextComplete
	/// restores its 44 size after each tween.
	/// </summary>
	void createGUITexts()
	{
		Font robotoCondensedItalic = Resources.Load("Fonts/RobotoCondensed-Italic", typeof(Font)) as Font;
        Material yellowFontMaterial = Resources.Load("Fonts/Yellow Italic", typeof(Material)) as Material;
		cooldownText = new GameObject("CoolDownLabel", new Type[] { typeof(GUIText) });
		
		cooldownText.guiText.text = KnockoutCooldownCounter.ToString();
		cooldownText.guiText.fontSize = 44;
		cooldownText.guiText.font = robotoCondensedItalic;
        cooldownText.guiText.material = yellowFontMaterial;
		cooldownText.guiText.enabled = false;
	}

	/// <summary>
	/// When drawEndScreen is set, the end menu takes priority over the career outro text, so
	/// setting it from drawEndTextScreen switches screens.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = skin;

		if(startScreen && !IsdrawMarket)
		{
			beginLevel();
		}
		else if(startScreen && IsdrawMarket)
		{
			drawMarket();
		}

		// Demo builds offer Restart instead of returning to the training room.
		if(endGame && drawEndScreen)
		{
			GUI.Box( new Rect(0,0,Screen.width, Screen.height), string.Empty);
			GUI.BeginGroup( new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height / 2 - buttonHeight * 5 / 2 , buttonWidth, (buttonHeight * 4) + 5) );
			
			if(win)
				GUI.Label( new Rect(0, 0, buttonWidth, 40), "You have won the match!");
			else
				GUI.Label( new Rect(0, 0, buttonWidth, 40), "You have lost the match!");

			if(isDemo)
			{
				if(GUI.Button(new Rect(0, (buttonHeight) * 0 + 40, buttonWidth, buttonHeight), "Restart"))
                	Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				if(GUI.Button(new Rect(0, (buttonHeight) * 0 + 40, buttonWidth, buttonHeight), "To the basement"))
                	Application.LoadLevel("TrainingRoom");
			}

			if(GUI.Button(new Rect(0, buttonHeight * 1 + 41, buttonWidth, buttonHeight), "Main Menu"))
                Application.LoadLevel("MainMenu");
			
			GUI.EndGroup();
		}
		else if(endGame && drawEndText)
		{
			drawEndTextScreen();
		}
		
		// The pause menu is suppressed once the match has ended.
		if(pauseGame && !endGame)
		{
			GUI.Box( new Rect(0,0,Screen.width, Screen.height), string.Empty);
			GUI.BeginGroup( new Rect(Screen.width / 2 - buttonWidth / 2, menuTopOffset, buttonWidth, (buttonHeight * 3) + 5) );
			if(GUI.Button(new Rect(0, 0, buttonWidth, buttonHeight), "Resume"))
			{
				pauseGame = false;
			}
			if(GUI.Button(new Rect(0, (buttonHeight) * 1 + 1, buttonWidth, buttonHeight), "Restart"))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(new Rect(0, buttonHeight * 2 + 2, buttonWidth, buttonHeight), "Main menu"))
                Application.LoadLevel("MainMenu");
			GUI.EndGroup();
		}
		
		// Checked inside OnGUI, so holding Escape keeps setting pauseGame until Resume is pressed
		// and the key is released.
		if(Input.GetKey(KeyCode.Escape))
		{
			pauseGame = true;
		}
		
		// Shows the message of any exception caught in playerWon.
		GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height - 60, 360, 60), dbg);
	}
	
	/// <summary>
	/// Shows the result screen 6 seconds after a loss and 2 after a win, measured in scaled time.
	/// </summary>
	IEnumerator EndGame()
	{
		if(!endGame && !imRich)
		{
			DAODb database = new DAODb();
			database.addMoney(subtractSum);
			Debug("Add money: "+ subtractSum);
		}

		if(!win)
			yield return new WaitForSeconds(6);
		else
			yield return new WaitForSeconds(2);

		if(careerMode)
		{
			drawEndText = true;
		}
		else
		{
			drawEndScreen = true;
		}
	}
	
	/// <summary>
	/// Pays the reward only on the first call, while win is still false: the level's DropMoney if
	/// the table covers the level, otherwise 10.
	/// </summary>
	void playerWon()
	{
		if(!win)
		{
			try
			{  
				DAODb database = new DAODb();
				
				if(enemyLevelStats.Length >= GetPlayerLevel())
				{
					database.addMoney(enemyLevelStats[GetPlayerLevel() - 1].DropMoney);
				}
				else
				{
					database.addMoney(10);
				}

				database.SetKey("basementLevelUp", "true");
			}
			catch(Exception ex)
			{
				dbg = ex.Message;
			}
		}
		win = true;
	}

	/// <summary>
	/// Shows the intro for the current level; Continue starts the match at level 1 and opens the
	/// market from level 2 on.
	/// </summary>
	void beginLevel()
	{
		string levelMessage = string.Empty;

		if(introStrings.Length < GetPlayerLevel())
		{
			levelMessage = "Hmmm...this is not right. Please contact the developer and tell him he is stupid";
		}
		else
		{
			levelMessage = introStrings[GetPlayerLevel() - 1];
		}

		GUI.skin = skin;
		GUI.Box( new Rect(0,0,Screen.width, Screen.height), string.Empty);
		GUI.BeginGroup( new Rect(0, 5, Screen.width, Screen.height) );
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), levelMessage, skin.customStyles[1]);

		if(GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height - buttonHeight - 25, buttonWidth, buttonHeight), "Continue"))
		{
			if(GetPlayerLevel() == 1)
			{
				StartCoroutine(BeginMatch());
				startScreen = false;
			}
			else
			{					
				drawMarket();
			}
		}

		GUI.EndGroup();
	}

	/// <summary>
	/// Level 1 always shows the first outro, win or lose; later levels show a loss message or the
	/// outro for the level.
	/// </summary>
	void drawEndTextScreen()
	{
		string levelMessage = string.Empty;

		if(GetPlayerLevel() == 1)
		{
			levelMessage = outroStrings[0];
		}
		else if(!win)
		{
			levelMessage = "Sorry, you were beaten by the drunk! Better luck next time";
		}
		else if(outroStrings.Length < GetPlayerLevel())
		{
			levelMessage = "Hmmm...this is not right. Please contact the developer and tell him he is stupid";
		}
		else
		{
			levelMessage = outroStrings[GetPlayerLevel() - 1];
		}
		
		GUI.skin = skin;
		GUI.Box( new Rect(0,0,Screen.width, Screen.height), string.Empty);
		GUI.BeginGroup( new Rect(0, 5, Screen.width, Screen.height) );
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), levelMessage, skin.customStyles[1]);
		
		if(GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height - buttonHeight - 25, buttonWidth, buttonHeight), "Continue"))
		{
			// Finishing level 1 always moves the player to level 2 and the training room.
			if(GetPlayerLevel() == 1)
			{
				DAODb database = new DAODb();
				database.SetKey("basementLevelUp", "true");
				SetPlayerLevel(2);
				Application.LoadLevel("TrainingRoom");
			}
			else if(!win && !drawEndScreen)
			{
				// After a loss the level stays the same and only the end menu is shown.
				drawEndScreen = true;
			}
			else
			{					
				// A win past level 1 advances the saved level before the end menu appears.
				SetPlayerLevel(GetPlayerLevel() + 1);
				drawEndScreen = true;
			}
		}
		
		GUI.EndGroup();
	}
}
