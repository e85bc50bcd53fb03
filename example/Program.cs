// The start: does the engine's part that the scene and asset files would do (the scenes in build
// order with their objects and inspector values, and the Resources assets), then runs the text host
// from the main menu. An optional first argument names the platform, e.g. Android.
using System;
using UnityEngine;

public static class Program {

	public static void Main (string[] args)
	{
		Build(args);
		Host.Run("MainMenu");
	}

	public static void Build (string[] args)
	{
		Application.platform = args.Length > 0 ? (RuntimePlatform) Enum.Parse(typeof(RuntimePlatform), args[0]) : RuntimePlatform.LinuxPlayer;
		Host.levels = new string[] { "MainMenu", "BarScene", "TrainingRoom", "PhysicsTest" };
		Host.builder = BuildScene;

		foreach (string enemyName in new string[] { "Koala", "Panda", "Monkey", "Pug" })
		{
			GameObject prefab = new GameObject(enemyName);
			prefab.AddComponent<EnemyBehavior>().enemyClass = VelnenixBehaviour.EnemyClass.Enemy;
			Resources.Add("Prefabs/" + enemyName, prefab);
		}

		// Blank placeholders for the fonts and the trophy art.
		Resources.Add("Fonts/RobotoCondensed-Italic", new Font());
		Resources.Add("Fonts/Yellow Italic", new Material());
		Resources.Add("Trophies/Rocky", new Texture2D() { name = "Rocky" });
		Resources.Add("Trophies/Explorer", new Texture2D() { name = "Explorer" });
	}

	static GUISkin Skin ()
	{
		return new GUISkin() { customStyles = new GUIStyle[] { new GUIStyle(), new GUIStyle() } };
	}

	static void BuildScene (string level)
	{
		if(level == "MainMenu")
		{
			new GameObject("MainMenu").AddComponent<MainMenu>().skin = Skin();
			return;
		}

		GameObject players = new GameObject("Players");
		GameObject player = new GameObject("Player");
		player.transform.parent = players.transform;
		PlayerBehavior playerBehavior = player.AddComponent<PlayerBehavior>();
		new GameObject("EnemyContainer").transform.parent = players.transform;
		new GameObject("MainCamera").AddComponent<Camera>();

		for(int i = 0; i < 2; i++)
		{
			GameObject point = new GameObject("SpawnPoint" + i);
			point.tag = "Respawn";
			point.transform.position = new Vector3(i * 4, 0, 0);
		}

		if(level == "BarScene")
			new GameObject("Spawner").AddComponent<Spawner>().playersObject = players;

		if(level == "TrainingRoom")
		{
			GameObject dummy = new GameObject("TrainingDummy");
			EnemyBehavior dummyBehavior = dummy.AddComponent<EnemyBehavior>();
			dummyBehavior.enemyClass = VelnenixBehaviour.EnemyClass.TrainingDummy;
			dummyBehavior.theEnemy = player;
			dummyBehavior.Health = 70f;
			dummyBehavior.Stamina = 70f;
			dummyBehavior.blockCoef = 0.3f;
			playerBehavior.theEnemy = dummy;
		}

		GUITexture pauseTrigger = new GameObject("PauseTrigger").AddComponent<GUITexture>();
		pauseTrigger.texture = new Texture2D() { name = "Pause" };
		pauseTrigger.pixelInset = new Rect(Screen.width - 74, Screen.height - 74, 64, 64);

		MatchMonitor monitor = new GameObject("MatchMonitor").AddComponent<MatchMonitor>();
		monitor.skin = Skin();
		monitor.pauseTrigger = pauseTrigger;
		monitor.inBasement = level == "TrainingRoom";
	}
}
