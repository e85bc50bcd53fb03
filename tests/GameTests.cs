using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	private StringWriter output = new StringWriter();

	public GameTests ()
	{
		// xUnit makes a new instance for each test, so each test saves into its own empty folder;
		// saved keys carry over only between runs inside one test.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Console.SetOut(output);
	}

	/// <summary>
	/// Starts the program in the scene named, as Main does from the main menu, with the commands
	/// on standard input; gives what it printed.
	/// </summary>
	private string Run (string scene, string commands, params string[] args)
	{
		// Clearing first makes the result hold only this run's output, not earlier runs in the
		// same test.
		output.GetStringBuilder().Clear();
		Console.SetIn(new StringReader(commands));
		Program.Build(args);
		Host.Run(scene);
		return output.ToString();
	}

	private string Do (string command)
	{
		output.GetStringBuilder().Clear();
		Host.Do(command);
		return output.ToString();
	}

	private static PlayerBehavior Player ()
	{
		return GameObject.Find("Player").GetComponent<PlayerBehavior>();
	}

	private static EnemyBehavior Enemy ()
	{
		// Single throws unless the scene holds exactly one enemy.
		return (EnemyBehavior) UnityEngine.Object.FindObjectsOfType(typeof(EnemyBehavior)).Single();
	}

	[Fact]
	public void StartShowsTheDemoMenu ()
	{
		Assert.Contains("-- start\n[Fight]\n[About the game]\n[Exit]\n", Run("MainMenu", ""));
	}

	[Fact]
	public void AboutShowsTheThanksAndOpensTwitter ()
	{
		string screens = Run("MainMenu", "click About the game\nclick Go to twitter\nclick Back\n");

		Assert.Contains("Thank you for playing", screens);
		Assert.Contains("OpenURL https://social.example/studio_page", screens);
		Assert.EndsWith("-- click Back\n[Fight]\n[About the game]\n[Exit]\n", screens);
	}

	[Fact]
	public void ExitEndsTheProgram ()
	{
		Assert.DoesNotContain("--", Run("MainMenu", "click Exit\nclick Fight\n").Replace("-- start", ""));
	}

	[Fact]
	public void FightLoadsAFreeFightAfterTheCount ()
	{
		string screens = Run("MainMenu", "click Fight\nwait 0\nwait 1\nwait 1\nwait 2\n");

		Assert.Contains("-- click Fight\nLOADING...\n", screens);
		Assert.Contains("-- wait 0\nPause\n03\n", screens);
		Assert.Contains("-- wait 1\nPause\n02\n", screens);
		Assert.Contains("-- wait 1\nPause\n01\n", screens);
		Assert.EndsWith("-- wait 2\nPause\n", screens);
		Assert.Contains(Enemy().gameObject.name, new string[] { "Koala", "Panda" });
		// The count's tween sets the size back when it completes.
		Assert.Equal(44, GameObject.Find("CoolDownLabel").guiText.fontSize);
	}

	[Fact]
	public void ThePlayerWinsWithTheArrowKeys ()
	{
		// Hits while the enemy hits, blocks through its blocking to refill stamina.
		string hits = string.Concat(Enumerable.Repeat("press LeftArrow\npress RightArrow\npress UpArrow\n", 6));
		string block = "hold DownArrow\nwait 19\nrelease DownArrow\n";
		string screens = Run("MainMenu", "click Fight\nwait 3.1\n" + hits + block + hits + block + hits + "hold DownArrow\nwait 5\nrelease DownArrow\n" + hits + block + hits + "wait 2\n");

		Assert.Contains("\n05\n", screens);
		Assert.True(Enemy().nKnockDown);
		Assert.Contains("You have won the match!\n[Restart]\n[Main Menu]", screens);
		Assert.Equal("true", new DAOLite().GetKey("basementLevelUp"));
	}

	[Fact]
	public void StandingStillLosesAfterSixSeconds ()
	{
		// Health runs out within 52 seconds, but the loss screen only follows 6 seconds later.
		Assert.DoesNotContain("lost", Run("MainMenu", "click Fight\nwait 52\n"));
		Assert.True(Player().curHealth <= 0);

		Assert.Contains("You have lost the match!\n[Restart]\n[Main Menu]", Do("wait 6"));
	}

	[Fact]
	public void EscapePausesUntilResume ()
	{
		Run("MainMenu", "click Fight\nwait 4\npress Escape\n");
		float health = Player().curHealth;

		// While paused, 60 seconds pass without health changing.
		Assert.EndsWith("-- wait 60\n[Resume]\n[Restart]\n[Main menu]\nPause\n", Do("wait 60"));
		Assert.Equal(health, Player().curHealth);
		Assert.Contains("You have lost the match!", Do("click Resume") + Do("wait 60"));
	}

	[Fact]
	public void AndroidShowsAdsInTheMatchAndPausesByTouch ()
	{
		string screens = Run("MainMenu", "click Fight\nwait 4\ntouch 990 700\nclick Main menu\nwait 0\n", "Android");

		// Ads are hidden on the menu, shown in the match and hidden again on leaving it.
		Assert.Matches("HideAds\n-- start(.|\n)*ShowAds(.|\n)*-- touch 990 700\n\\[Resume\\](.|\n)*HideAds\n", screens);
	}

	[Fact]
	public void CareerTellsTheStoryAndMovesToLevelTwo ()
	{
		PlayerPrefs.SetBool("career", true);
		string screens = Run("BarScene", "click Continue\nwait 0\nwait 40\nclick Continue\n");

		Assert.Contains("It was a nice, summer evening", screens);
		Assert.Contains("-- wait 0\nPause\n03\n", screens);
		Assert.Contains("Unfortunately you were beaten badly", screens);
		// Even a lost career match moves the player to level 2.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal("TrainingRoom", Application.loadedLevelName);
	}

	[Fact]
	public void IntroPastTheListShowsTheFallback ()
	{
		PlayerPrefs.SetBool("career", true);
		// Level 3 has no story entry.
		PlayerPrefs.SetInt("PlayerLevel", 3);

		Assert.Contains("Hmmm...this is not right", Run("BarScene", ""));
	}

	[Fact]
	public void ShopSellsWhatTheWalletCoversAndGoodsOnce ()
	{
		PlayerPrefs.SetBool("career", true);
		new VelnenixBehaviour().SetPlayerLevel(2);
		new DAOLite().addMoney(60);
		string gloves = "$50 Harder boxing gloves +1 Deal damage";
		string horseshoe = "$50 Horsehoe in the gloves +1 Deal damage";

		string screens = Run("BarScene", "click Continue\nclick " + gloves + "\nclick " + horseshoe + "\nclick Begin match\nwait 0\n");
		Assert.Contains("10$ in your wallet", screens);
		// The 1.5 base plus one item's 1; after the gloves, the 10 left cannot pay for the
		// horseshoe.
		Assert.Equal(1.5f + 1, Player().dealDamage);
		Assert.Contains("-- wait 0\nPause\n03\n", screens);
		// What was bought is paid for even when the match is lost.
		Assert.Contains("Sorry, you were beaten", Do("wait 70"));
		Assert.Equal(10, new DAOLite().getMoney());

		screens = Run("BarScene", "click Continue\n");
		// Bought goods leave the shop; the one not bought is still offered.
		Assert.DoesNotContain(gloves, screens);
		Assert.Contains(horseshoe, screens);
	}

	[Fact]
	public void BasementDummyNeverHitsBack ()
	{
		string screens = Run("TrainingRoom", "press UpArrow\nwait 10\n");

		// The training room never shows the count.
		Assert.DoesNotContain("03", screens);
		Assert.Equal(70 - 1.5f, Enemy().curHealth);
		Assert.Equal(70, Player().curHealth);
	}

	[Fact]
	public void TestAreaIsAFreeFight ()
	{
		PlayerPrefs.SetBool("career", true);

		Assert.EndsWith("-- start\nPause\n03\n", Run("PhysicsTest", ""));
	}

	[Fact]
	public void TrophyBadgeShowsForItsDuration ()
	{
		Run("MainMenu", "");
		new GameObject("Trophies").AddComponent<TrophyManager>().unlockAchievment(VelnenixBehaviour.Achievments.Rocky);

		// The badge shows for 3 seconds: still there at 2.9, gone by 3.0.
		Assert.Contains("Rocky", Do("wait 2.9"));
		Assert.DoesNotContain("Rocky", Do("wait 0.1"));
	}

	[Fact]
	public void RotatableItemTurnsAndStartsAgainPast360 ()
	{
		Run("MainMenu", "");
		RotatableGuiItem item = new GameObject("Item").AddComponent<RotatableGuiItem>();
		item.texture = new Texture2D() { name = "Arrow" };
		item.angle = 100;

		// Each update adds the angle, even one that waits no time.
		Assert.Contains("Arrow turned 0", Do("wait 0"));
		Assert.Contains("Arrow turned 100", Do("wait 0.1"));
		Assert.Contains("Arrow turned 200", Do("wait 0"));
	}

	[Fact]
	public void SpawnerTakesTheNextPointAndWraps ()
	{
		float[] positions = new float[3];
		for (int i = 0; i < 3; i++)
		{
			Run("BarScene", "");
			positions[i] = GameObject.Find("Players").transform.position.x;
		}

		// Saved data carries across runs here, so each run starts at the next point, and the third
		// wraps back to the first.
		Assert.Equal(new float[] { 0, 4, 0 }, positions);
		Assert.Equal(0, PlayerPrefs.GetInt("lastSpawnPosition"));
	}

	[Fact]
	public void SavedDataKeepsItsRules ()
	{
		DAOLite dao = new DAOLite();
		dao.addMoney(30);
		dao.addMoney(-50);
		// Money never drops below zero: 30 less 50 reads back as 0.
		Assert.Equal(0, dao.getMoney());

		dao.SetPlayerStats(new VelnenixBehaviour.PlayerStats() { Health = 5 });
		// The stored 5 reads back as 75.
		Assert.Equal(75, new VelnenixBehaviour().GetPlayerStats().Health);

		Assert.Equal(string.Empty, dao.GetKey("none"));
		Assert.Equal("Koala Slayer", dao.getPlayerName());
		Assert.Equal(1, new VelnenixBehaviour().GetPlayerLevel());

		VelnenixBehaviour game = new VelnenixBehaviour();
		game.SaveStruct("items", game.Goodies);
		Assert.Equal(game.Goodies, game.GetPlayerItems());

		game.SaveStruct("items", new List<DateTime> { DateTime.Now });
		// A saved list of another type cannot be read back as items.
		Assert.Throws<SerializationException>(() => game.GetPlayerItems());
	}

	[Fact]
	public void KnockOutWhenThePlayerIsAt30PercentOrLess ()
	{
		Run("MainMenu", "click Fight\nwait 4\n");
		// 20 of 70 is about 29 percent.
		Player().curHealth = 20;
		Enemy().curHealth = 0;

		Assert.Contains("You have won the match!", Do("wait 2"));
		Assert.False(Enemy().nKnockDown);
	}

	[Fact]
	public void BlockingScalesDamageAndRefillsStamina ()
	{
		// The enemy hits 17 times, then is out of stamina and blocks.
		Run("PhysicsTest", "wait 14\npress LeftArrow\nhold DownArrow\n");
		// Seventeen unblocked hits of 1.5 take 25.5 off 70; the enemy's one hit lands while it
		// blocks, so only 30 percent of 1.5 (0.45) counts.
		Assert.Equal(70 - 17 * 1.5f, Player().curHealth, 3);
		Assert.Equal(70 - 1.5f * 0.3f, Enemy().curHealth, 3);

		Player().TakeHit(10);
		// A blocked hit of 10 costs 3.
		Assert.Equal(70 - 17 * 1.5f - 3, Player().curHealth, 3);

		Player().curStamina = 3;
		Do("wait 1");
		// Blocking refills about 4 stamina a second: 3 becomes 7 to 7.2 after one second.
		Assert.InRange(Player().curStamina, 7, 7.2f);
		Player().curStamina = 3;
		Do("release DownArrow");
		Do("press LeftArrow");
		// Without blocking stamina stays at 3, and the enemy's unchanged health shows that the hit
		// did not land.
		Assert.Equal(3, Player().curStamina);
		Assert.Equal(70 - 1.5f * 0.3f, Enemy().curHealth, 3);
	}
}
