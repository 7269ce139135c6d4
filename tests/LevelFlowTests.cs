/*
 * Checks the level flow around one LevelScene per test. This covers pause and resume from keyboard
 * and pad, death in water with a restart or a checkpoint respawn, and the start and exit
 * teleports. It also covers how a finished level's percent is stored and shown on the menu, and
 * how progress merges with Steamworks stats. Input goes through EngineHost.Tap and time through
 * Frame, Frames and Run, so each assert reads the state a given span of simulated time left. Col
 * fetches the Collider2D that trigger messages are sent with.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : EngineTest
{
	/// <summary>The Loading scene: its spinner (Image, Text) and the canvas it fades.</summary>
	static Collider2D Col(GameObject go) { return go.GetComponent<Collider2D>(); }

	[Fact]
	public void J11_PauseStopsTheLevelAndContinueOrTheKeyResumesIt()
	{
		var l = new LevelScene();
		// Two frames let the scene start before Dialogue is looked up; its line and a looping fan
		// are then played so the pause can be seen stopping and muting them.
		EngineHost.Frames(2);
		Dialogue d = Object.FindObjectOfType<Dialogue>();
		d.uiText = LevelScene.UiText(d.gameObject, "Subtitles");
		d.audio.clip = AudioClip.Create("line", 30);
		d.audio.Play();
		AudioSource fan = new GameObject("Fan", typeof(AudioSource)).audio;
		fan.clip = AudioClip.Create("fan", 5);
		fan.loop = true;
		fan.Play();

		// Escape pauses with the panel, blur, blocked inputs, muted fan, time scale 0 and the
		// dialogue stopped, and Continue is selected; Return submits Continue, and a frame later
		// all of it is undone.
		EngineHost.Tap(KeyCode.Escape);
		Assert.True(l.uiPauser.activeSelf && l.blur.enabled && BlockInputs.blockInputs && fan.mute);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(d.audio.isPlaying);
		Assert.Same(l.uiContinue.gameObject, l.eventSystem.currentSelectedGameObject);
		EngineHost.Tap(KeyCode.Return);
		EngineHost.Frame();
		Assert.False(l.uiPauser.activeSelf || l.blur.enabled || BlockInputs.blockInputs || fan.mute);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(d.audio.isPlaying);

		// Effects below 2 darken instead; pad Start pauses, B closes the controls panel, then the pause.
		PlayerPrefs.SetInt("Effects", 0);
		// With Effects at 0, the pad's Start button darkens canvasBlack to alpha 0.5 within 0.3 s
		// instead of blurring.
		EngineHost.SetJoysticks("pad");
		EngineHost.Tap(KeyCode.JoystickButton7);
		EngineHost.Run(0.3f);
		Assert.Equal(0.5f, l.canvasBlack.GetComponent<Image>().color.a, 3);
		// Return on the controls button opens its panel; the first B closes only that panel and
		// leaves the pause, and the second B ends the pause.
		l.eventSystem.SetSelectedGameObject(l.uiOperation.gameObject);
		EngineHost.Tap(KeyCode.Return);
		Assert.True(l.uiOperationPanel.activeSelf);
		EngineHost.Tap(KeyCode.JoystickButton1);
		Assert.False(l.uiOperationPanel.activeSelf);
		Assert.True(l.pauser.paused);
		EngineHost.Tap(KeyCode.JoystickButton1);
		Assert.False(l.pauser.paused || l.blur.enabled);
		// The B that closes the pause fires no shot.
		EngineHost.Frame();
		Assert.Empty(Object.FindObjectsOfType<Rocket>());
		// Resuming also takes the darkening back to alpha 0.
		Assert.Equal(0f, l.canvasBlack.GetComponent<Image>().color.a);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J12_WaterShowsTheDeathPanelAndRestartReloads_ACheckpointRespawnsInstead()
	{
		// Registers the game's scenes, so the restart below can load Level102.
		Scenes.Register();
		GameObject water = null, cp = null;
		Hatch hatch = null;
		var l = new LevelScene(s =>
		{
			water = new GameObject("Water", typeof(AudioSource), typeof(BoxCollider2D));
			// A water KillTrigger; the hatch gets an empty onObjects array, and the checkpoint
			// lists it in hatches.
			LevelScene.Add<KillTrigger>(water, ("water", true));
			hatch = new GameObject("Hatch", typeof(Animator), typeof(AudioSource)).AddComponent<Hatch>();
			EngineHost.SetField(hatch, "onObjects", new GameObject[0]);
			cp = new GameObject("Checkpoint", typeof(BoxCollider2D));
			cp.transform.position = new Vector3(30, 2, 0);
			s.panel.Checkpoint = LevelScene.Add<Checkpoint>(cp, ("hatches", new[] { hatch }));
		});
		EngineHost.Frames(2);
		// The water hides the girl at once. 0.8 s later the death panel shows the girlDied text,
		// Continue and the pause key are off, and Restart is selected.
		water.SendMessage("OnTriggerEnter2D", Col(l.player1));
		Assert.False(l.player1.activeSelf);
		EngineHost.Run(0.8f);
		Assert.True(l.uiPauser.activeSelf && BlockInputs.blockInputs && l.blur.enabled);
		Assert.Equal(LanguageManager.GetText("girlDied"), l.uiPauser.GetComponentInChildren<Text>().text);
		Assert.False(l.uiContinue.interactable || l.pauser.allowPauser);
		Assert.Same(l.uiRestart.gameObject, l.eventSystem.currentSelectedGameObject);

		// Kept so the check after the reload can tell that player1 is a new object.
		GameObject dead = l.player1;
		EngineHost.Tap(KeyCode.Return);
		// Return submits Restart; within 3 s Level102 is loaded with a live new girl, no panel and
		// free inputs.
		EngineHost.Run(3);
		Assert.Equal("Level102", Application.loadedLevelName);
		Assert.True(l.player1 != dead && l.player1.activeSelf && !l.uiPauser.activeSelf && !BlockInputs.blockInputs);

		// After reaching the checkpoint and using its hatch, the next death shows no panel. 0.8 s
		// later the girl is back at the checkpoint's (30, 2, 0) with health 5, and the hatch's
		// oneTime is false.
		cp.SendMessage("OnTriggerEnter2D", Col(l.player1));
		hatch.Use();
		l.player1.GetComponent<PlayerHealth>().health = 2;
		water.SendMessage("OnTriggerEnter2D", Col(l.player1));
		Assert.True(!l.player1.activeSelf && BlockInputs.blockInputs);
		EngineHost.Run(0.8f);
		Assert.True(l.player1.activeSelf && !BlockInputs.blockInputs && !l.uiPauser.activeSelf && !hatch.oneTime);
		Assert.Equal(new Vector3(30, 2, 0), l.player1.transform.position);
		Assert.Equal(5, l.player1.GetComponent<PlayerHealth>().health);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J18_StartTeleportBringsTheGirlInAndAStandWorksTheTeleportOut()
	{
		Teleport teleport = null;
		var l = new LevelScene(s =>
		{
			TeleportStart ts = new GameObject("TeleportIn", typeof(AudioSource)).AddComponent<TeleportStart>();
			ts.enabled = false;
			GameObject sp = new GameObject("StartPosition");
			sp.tag = "StartPosition";
			// The start position is flagged to begin with a teleport and sets the girl at (2, 1,
			// 0); TeleportStart is created disabled.
			LevelScene.Add<StartPosition>(sp, ("girlPosition", new Vector3(2, 1, 0)), ("TeleportStart", ts)).teleportStart = true;
			GameObject tp = new GameObject("TeleportOut", typeof(Animator), typeof(AudioSource));
			teleport = tp.AddComponent<Teleport>();
			GameObject stand = new GameObject("Stand", typeof(SpriteRenderer), typeof(AudioSource));
			LevelScene.Add<Stand>(stand, ("Colors", new Sprite[0])).useObject = tp;
		});
		EngineHost.Frames(2);
		// Two frames in, the girl's y scale is below 0.1 with inputs blocked; 0.6 s later she is
		// full size at y 1 and free.
		Assert.True(l.player1.transform.localScale.y < 0.1f && BlockInputs.blockInputs);
		EngineHost.Run(0.6f);
		Assert.Equal(Vector3.one, l.player1.transform.localScale);
		Assert.Equal(1f, l.player1.transform.position.y, 3);
		Assert.False(BlockInputs.blockInputs);

		// E at the stand sends On to the exit teleport; a girl staying in its trigger for 0.6 s is
		// scaled to 0 in y and made kinematic, and the level finishes with inputs blocked.
		EngineHost.Tap(KeyCode.E);
		Assert.True(teleport.GetComponent<Animator>().IsTriggered("On"));
		teleport.SendMessage("OnTriggerStay2D", Col(l.player1));
		EngineHost.Run(0.6f);
		Assert.Equal(0f, l.player1.transform.localScale.y);
		Assert.True(l.finish.oneTime && BlockInputs.blockInputs && l.player1.rigidbody2D.isKinematic);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J21_Level109FinishStoresThePercentAndTheMenuShowsItAndUnlocksTheNext()
	{
		Scenes.Register();
		// Level108 is on record at 50 before Level109 is played.
		PlayerPrefs.SetInt("Level108", 50);
		var l = new LevelScene(s =>
		{
			GameObject platform = new GameObject("Platform", typeof(AudioSource));
			// A horizontal lift platform and a 10 x 1 ground box under the girl at (16, -28); the
			// panel expects 2 kills and has 1.
			LevelScene.Add<LiftHorizontal>(platform, ("minDistance", -20f), ("maxDistance", 20f));
			LevelScene.Add<Level109Finish>(new GameObject("Level109Finish"), ("platform", platform.transform));
			GameObject ground = new GameObject("Ground", typeof(BoxCollider2D));
			ground.layer = LayerMask.NameToLayer("Ground");
			ground.transform.position = new Vector3(16, -29.5f, 0);
			ground.GetComponent<BoxCollider2D>().size = new Vector2(10, 1);
			s.player1.transform.position = new Vector3(16, -28, 0);
			s.panel.killsMax = 2;
			s.panel.GetComponent<ScorePanel>().scoreKills = 1;
		}, "Level109");
		// Within three frames the finish fires and stores 75 for Level109.
		EngineHost.Frames(3);
		Assert.True(l.finish.oneTime && BlockInputs.blockInputs);
		Assert.Equal(75, PlayerPrefs.GetInt("Level109"));

		// After 5 s the menu is loaded with inputs free; after Return, level text 9 shows 75%,
		// button 10 is interactable and button 11 is not.
		EngineHost.Run(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(BlockInputs.blockInputs);
		EngineHost.Tap(KeyCode.Return);
		Assert.Equal("75%", Scenes.menu.levelsText[9].text);
		Assert.True(Scenes.menu.levels[10].interactable);
		Assert.False(Scenes.menu.levels[11].interactable);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AFinishedLevelKeepsItsBestPercentAndFinishesOnce()
	{
		// A finish with 0 of 4 kills leaves the stored 90. When the stored value is then lowered
		// to 10, a second FinishLevel leaves it as well, as the level finishes once.
		PlayerPrefs.SetInt("Level103", 90);
		var l = new LevelScene(s => s.panel.killsMax = 4, "Level103");
		EngineHost.Frames(2);
		l.finish.FinishLevel(0);
		EngineHost.Frame();
		Assert.Equal(90, PlayerPrefs.GetInt("Level103"));
		PlayerPrefs.SetInt("Level103", 10);
		l.finish.FinishLevel(0);
		EngineHost.Frame();
		Assert.Equal(10, PlayerPrefs.GetInt("Level103"));
	}

	[Fact]
	public void J22_SteamMergesLevelProgressBothWaysAndAwardsMedalsAndAchievementsOnce()
	{
		// i.ToString("00") yields keys Level101 to Level111, all set to 100; 103 and 104 are then
		// lowered, and Steam holds 80 for level 104.
		for (int i = 1; i < 12; i++) PlayerPrefs.SetInt("Level1" + i.ToString("00"), 100);
		PlayerPrefs.SetInt("Level103", 60);
		PlayerPrefs.SetInt("Level104", 0);
		SteamUserStats.SetStat("manipulated_level104", 80);
		SteamStatsAndAchievements stats = null;
		var l = new LevelScene(s =>
		{
			new GameObject("Steam").AddComponent<SteamManager>();
			GameObject go = new GameObject("Stats", typeof(AudioSource));
			go.tag = "SteamStatsAndAchievements";
			go.audio.clip = AudioClip.Create("achievement", 1);
			stats = go.AddComponent<SteamStatsAndAchievements>();
		}, "Level103");
		EngineHost.Frames(2);
		// On start, local Level104 takes Steam's 80 and Steam's level103 stat takes the local 60;
		// achievement 5 is set, 6 and 7 are not.
		Assert.Equal(80, PlayerPrefs.GetInt("Level104"));
		Assert.True(SteamUserStats.GetStat("manipulated_level103", out int stat) && stat == 60);
		Assert.Equal(new[] { true, false, false }, new[] { 5, 6, 7 }.Select(Achieved));

		// Finishing Level103 raises it to 100 both locally and on Steam within 1.1 s, and
		// achievement 6 is then set.
		l.finish.FinishLevel(0);
		EngineHost.Run(1.1f);
		Assert.Equal(100, PlayerPrefs.GetInt("Level103"));
		Assert.True(SteamUserStats.GetStat("manipulated_level103", out stat) && stat == 100);
		Assert.Equal(new[] { true, true, false }, new[] { 5, 6, 7 }.Select(Achieved));

		// BlackBeard sets achievement 2 and plays the achievement clip; a second call plays
		// nothing.
		stats.BlackBeard();
		Assert.True(Achieved(2) && stats.audio.isPlaying);
		stats.audio.Stop();
		stats.BlackBeard();
		Assert.False(stats.audio.isPlaying);
		Assert.Empty(EngineHost.errors);
	}

	static bool Achieved(int n)
	{
		// The bool that GetAchievement returns is ignored; only got decides.
		SteamUserStats.GetAchievement("manipulated_ach" + n, out bool got);
		return got;
	}
}
