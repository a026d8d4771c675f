/*
 * Drives the game through the same text commands that Program reads and checks what the stub
 * engine prints. Start clears PlayerPrefs and paid products, then boots into the Loading level.
 * Run captures only the console output of the lines it is given. Later Run calls in a test build
 * on the state left by earlier ones: PlayerPrefs, static flags and Time.timeScale carry over,
 * while a level load replaces all objects and pending calls.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Begin's first frame prints to the previous writer, because Run installs a new one only
	/// afterwards.
	/// </summary>
	static string Start (params string[] lines) {
		PlayerPrefs.DeleteAll();
		OpenIAB.paid.Clear();
		Program.Begin();
		return Run(lines);
	}

	/// <summary>
	/// A fresh StringWriter per call means each result holds only this call's lines.
	/// </summary>
	static string Run (params string[] lines) {
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		foreach(string line in lines) Program.Do(line);
		return log.ToString();
	}

	/// <summary>
	/// Goes through GameObject.Find, so only active objects are found; a missing or hidden one
	/// throws on .transform.
	/// </summary>
	static Transform Find (string name) { return GameObject.Find(name).transform; }

	// Actions whose whole effect is printed.
	[Theory]
	[InlineData("load MainMenu|MainMenu MoreGames|MainMenu PlayStore|MainMenu RateUs", "Studio\nsound click\nopen market://details?id=com.example.snipershooter\nsound click\nopen market://details?id=com.example.snipershooter\n")]
	[InlineData("load MainMenu|MainMenu UnlockAll", "sound click\nPurchase of thispremium_pack was not made\n")]
	[InlineData("load MainMenu|MainMenu RestoreInApp", "shown\nsound click\n")]
	[InlineData("load MainMenu|MainMenu Setting|MainMenu SettingClose", "Settings shown\nSettings hidden\n")]
	[InlineData("load MainMenu|MainMenu Steering|MainMenu Telt|MainMenu ButtonContol", "= 0\nSteeringOn shown\nCarControl = 1\nSteeringOn hidden\nTiltOn shown\nCarControl = 2\nTiltOn hidden\nButtonsOn shown\n")]
	[InlineData("load MainMenu|key Escape|MainMenu No|key Escape|MainMenu Yes", "QuitPanel shown\nsound click\nQuitPanel hidden\nQuitPanel shown\nsound click\nquit\n")]
	[InlineData("load MainMenu|MainMenu Play|wait 2.9", "LoadingPanel shown\n")]
	[InlineData("load MainMenu|MainMenu Play|wait 3", "LoadingPanel shown\nlevel GunSelection loaded\n")]
	[InlineData("load Game", "level Game loaded\non hidden\n")]
	[InlineData("load Game|Canvas FireButton|SniperBody Reload", "FireButton = 1\nFireButton = 0\n")]
	public void Printed (string lines, string end) {
		// EndsWith lets earlier output, such as level-load messages, vary freely.
		Assert.EndsWith(end, Start(lines.Split('|')));
	}

	[Fact]
	public void Loading () {
		// "wait 3" gives 150 frames, enough for the loading bar's 3-second Invoke to fire and move
		// on to MainMenu.
		Assert.Contains("LevelCB = 0\nCBGameOver = 0\nACGameOver = 0\nAdColony = 0\nNew = 0\nMain Menu\nlevel MainMenu", Start("load Loading", "wait 3"));
		Assert.Equal((SleepTimeout.NeverSleep, ScreenOrientation.AutoRotation), (Screen.sleepTimeout, Screen.orientation));
	}

	[Fact]
	public void Sound () {
		Assert.EndsWith("Sound shown\nSound = 1\nSound hidden\nMute shown\n", Start("load MainMenu", "MainMenu Sound"));
		Assert.Equal((true, 0f), (AudioListener.pause, AudioListener.volume));
		// Run keeps the PlayerPrefs from the first press, so Sound = 1 persists and the second
		// press unmutes.
		Assert.EndsWith("Mute shown\nsound click\nSound = 0\nSound shown\nMute hidden\n", Run("load MainMenu", "MainMenu Sound"));
		Assert.Equal((false, 1f), (AudioListener.pause, AudioListener.volume));
	}

	[Fact]
	public void PaidProductsAreRecorded () {
		Start("load MainMenu");
		// Added after the menu loads, so the purchase call now succeeds and restore records the
		// same product.
		OpenIAB.paid.Add("thisbuy_pro");
		Assert.Equal("sound click\nthisbuy_pro = 1\nsound click\nthisbuy_pro = 1\n", Run("MainMenu RemoveAds", "MainMenu RestoreInApp"));
	}

	[Fact]
	public void Rescue () {
		Start("load Game");
		for(int i = 0; i < 3; i++) {
			// Each pass fires once and then waits 2.5 s (125 frames); the hostage is expected to
			// reach the next waypoint and stop running.
			Assert.Contains("Waypoint" + i + " hidden", Run("Canvas FireButton", "wait 2.5"));
			Assert.False(Find("Hostage").GetComponent<Animator>().GetBool("Run"));
		}
		Assert.StartsWith("Panel15 shown\nCondition = 1\n", Run("wait 1.5"));
	}

	[Fact]
	public void RescueWithAllEnemiesKilled () {
		// Start with no lines only boots the Loading level, so the flag is set before the Game
		// level is built.
		Start();
		PlayerPrefs.SetInt("TotallEnemiesFlag", 1);
		Assert.DoesNotContain("Waypoint1", Run("load Game", "Canvas FireButton", "wait 7"));
		Assert.Equal(1, PlayerPrefs.GetInt("Condition"));
	}

	[Fact]
	public void HostageKilled () {
		Start("load Game");
		// Halving timeScale halves deltaTime: "wait 2.4" then covers 120 frames of 0.01 s, or 1.2
		// s of game time, and "wait 0.2" adds 0.1 s.
		Time.timeScale = 0.5f;
		Assert.Equal("GameOver hostage is dead\nsound EnemyDeathSound2\nFireButton = 1\n", Run("Hostage Dead", "Canvas FireButton", "Hostage Dead", "wait 2.4"));
		// hostageDead is static, so it stays true after the output checks.
		Assert.True(UI.hostageDead && !Find("Hostage").GetComponent<Animator>().GetBool("Run"));
		Assert.Contains("Condition = 2\n", Run("wait 0.2"));
	}

	[Fact]
	public void Billboard () {
		// After 5 frames the billboard at z = 50 faces the camera at z = -10: (0, 0, -60)
		// normalised is (0, 0, -1).
		Start("load Game", "wait 0.1");
		Assert.Equal(new Vector3(0, 0, -1), Find("Billboard").forward);
		Find("Main Camera").position = new Vector3(0, 0, 99);
		Run("wait 5");
		// With the camera at z = 99 the direction is (0, 0, 49), which normalises to (0, 0, 1).
		Assert.Equal(new Vector3(0, 0, 1), Find("Billboard").forward);
	}

	[Fact]
	public void Scope () {
		Assert.EndsWith("Aiming = 1\nPanel0 shown\nPanel2 shown\nBody1 hidden\nBody2 hidden\n", Start("load Game", "SniperBody AimingOn"));
		Assert.Equal(25, Find("Main Camera").GetComponent<Camera>().fieldOfView);
		Assert.Equal("Aiming = 0\nPanel0 hidden\nPanel2 hidden\nBody1 shown\nBody2 shown\n", Run("SniperBody AimingOf"));
		Assert.Equal(65, Find("Main Camera").GetComponent<Camera>().fieldOfView);
		// AimingOnOther hides all three Body children, Body0 included.
		Assert.EndsWith("Body0 hidden\nBody1 hidden\nBody2 hidden\n", Run("SniperBody AimingOnOther"));
	}
}
