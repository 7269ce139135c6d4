/*
 * Plays the menu scenes through EngineHost with key taps, pad axes and elapsed time, then checks
 * panels, selection, saved PlayerPrefs and engine statics such as Application, Screen and
 * AudioListener. Menu registers the scenes, starts MainMenu and runs 0.2 s. Keys taps a burst of
 * keys and then lets 1.1 s pass, so panel transitions can finish before the asserts. Selection is
 * read from the event system of Scenes.menu. Every test except the pitch test ends by asserting
 * that EngineHost.errors is empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The front end (J01-J08) through the example's scenes, played with keys as a player would.</summary>
public class MenuTests : EngineTest
{
	static MainMenuScene Menu()
	{
		Scenes.Register();
		EngineHost.Start("MainMenu");
		EngineHost.Run(0.2f);
		return Scenes.menu;
	}

	static void Keys(params KeyCode[] keys)
	{
		// All taps in a burst happen back to back, and time advances only once, after the last
		// tap.
		foreach (KeyCode k in keys) EngineHost.Tap(k);
		EngineHost.Run(1.1f);
	}

	/// <summary>
	/// Scenes.menu is read on every access, so after a rebuild this follows the newest menu.
	/// </summary>
	static GameObject Selected { get { return Scenes.menu.eventSystem.currentSelectedGameObject; } }

	[Fact]
	public void J02_PlayShowsTheLevelGridBackReturnsExitAsksNoReturnsYesQuits()
	{
		int[] percent = { 100, 50, 49, 0, 0, 0, 0, 0, 50, 50, 75 };
		// i runs from 0 to 10 and writes Level101 to Level111. For example, i = 0 gives "Level101"
		// = 100 and i = 10 gives "Level111" = 75.
		for (int i = 0; i < 11; i++) PlayerPrefs.SetInt("Level1" + (i + 1).ToString("00"), percent[i]);
		// This overwrites the 0 the loop wrote for Level104.
		PlayerPrefs.SetInt("Level104", 80);
		var m = Menu();
		Assert.Same(m.play.gameObject, Selected);

		Keys(KeyCode.Return);
		Assert.True(m.playPanel.activeSelf);
		Assert.False(m.mainPanel.activeSelf);
		Assert.Same(m.levels[1].gameObject, Selected);
		// Skip(1) lines the index up with the level number: entries 1 to 3 are Level101 to
		// Level103. Entry 0 is not checked.
		Assert.Equal(new[] { "100%", "50%", "49%" }, m.levelsText.Skip(1).Take(3).Select(t => t.text));
		Assert.True(m.levelsImage[3].enabled);
		Assert.False(m.levels[4].interactable);
		Assert.False(m.levelsText[4].enabled);
		Assert.True(m.levels[5].interactable);
		Assert.Equal("COMPLETED", m.levelsText[11].text);
		Assert.Equal("50%", m.levelsText[10].text);
		// The selection is asserted right after the tap, with no Run, so moving across the grid
		// needs no elapsed time.
		EngineHost.Tap(KeyCode.RightArrow);
		Assert.Same(m.levels[2].gameObject, Selected);

		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.True(m.mainPanel.activeSelf);
		Assert.False(m.playPanel.activeSelf);
		Assert.Same(m.play.gameObject, Selected);

		// Three Downs from Play reach Exit. Its panel opens with No selected, and Return on No
		// closes it without quitting.
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		Assert.True(m.exitPanel.activeSelf);
		Assert.Same(m.no.gameObject, Selected);
		Keys(KeyCode.Return);
		Assert.False(m.exitPanel.activeSelf);
		Assert.True(m.mainPanel.activeSelf);
		Assert.False(Application.quitting);

		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		// Up moves from No to Yes, and Return there sets Application.quitting.
		Keys(KeyCode.UpArrow, KeyCode.Return);
		Assert.True(Application.quitting);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TheDemoUnlocksNoFurtherThanLevel104AndMarksTheRestNotInDemo()
	{
		// In demo mode every level is at 50%. Only levels up to 104 unlock; level 105 shows the
		// notInDemo text, and level 111's disabled sprite is the demo one.
		DevSettings.demo = true;
		for (int i = 1; i <= 11; i++) PlayerPrefs.SetInt("Level1" + i.ToString("00"), 50);
		var m = Menu();
		Keys(KeyCode.Return);
		Assert.True(m.levels[4].interactable);
		Assert.Equal("50%", m.levelsText[4].text);
		Assert.False(m.levels[5].interactable);
		Assert.Equal(LanguageManager.GetText("notInDemo"), m.levelsText[5].text);
		Assert.Equal("demoGlassGrey", m.levels[11].spriteState.disabledSprite.name);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J01_SplashFadesInAndOutThenMainMenuBecomesActive()
	{
		Scenes.Register();
		EngineHost.Start(Scenes.First);
		Image logo = GameObject.Find("Logo").GetComponent<Image>();
		// Checks at 3 s, 8.5 s and 9.5 s of elapsed time: the logo is fully in, then fully out
		// while the scene is still Splash, then MainMenu has loaded.
		EngineHost.Run(3);
		Assert.True(logo.color.a >= 0.99f);
		Assert.Equal(1, PlayerPrefs.GetInt("Effects"));
		EngineHost.Run(5.5f);
		Assert.True(logo.color.a <= 0);
		Assert.Equal("Splash", Application.loadedLevelName);
		EngineHost.Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("SteamStatsAndAchievements"));
		EngineHost.Run(0.5f);
		// At 10 s no object named "Zensario" remains, and Play holds the selection.
		Assert.Null(GameObject.Find("Zensario"));
		Assert.Same(Scenes.menu.play.gameObject, Selected);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J03_ALevelGoesThroughLoadingAndLevel101LoadsInPlaceWithThePuppet()
	{
		PlayerPrefs.SetInt("Level101", 60);
		Menu();
		Keys(KeyCode.Return);
		Keys(KeyCode.RightArrow, KeyCode.Return);
		// Choosing level 2 stores its name under "Loading" and shows the Loading scene first.
		// After 1.5 s Level102 is loaded and no Loading object is left.
		Assert.Equal("Level102", PlayerPrefs.GetString("Loading"));
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Null(GameObject.Find("GameMusic(Clone)"));
		EngineHost.Run(1.5f);
		Assert.Equal("Level102", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Loading"));

		Application.LoadLevel("MainMenu");
		EngineHost.Run(0.2f);
		Keys(KeyCode.Return);
		// The first Return opens the grid with level 1 selected and the second picks it. The scene
		// stays MainMenu through 6.5 s and is Level101 by 7.1 s.
		Keys(KeyCode.Return);
		EngineHost.Run(6.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		EngineHost.Run(0.6f);
		Assert.Equal("Level101", Application.loadedLevelName);
		GameObject puppet = GameObject.FindGameObjectWithTag("Puppet");
		Assert.True(puppet.transform.Find("Quote").GetComponent<Text>().color.a > 0.5f);
		// The default of 1 makes the assert fail if the key was never written, so 0 must have been
		// stored.
		Assert.Equal(0, PlayerPrefs.GetInt("Level101Type", 1));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J04_OptionsShowAndChangeTheSettings()
	{
		Screen.SetResolution(1366, 768, true);
		AudioListener.volume = 0.7f;
		PlayerPrefs.SetInt("Effects", 1);
		PlayerPrefs.SetString("language", "English");
		LanguageController.currentLanguage = Language.English;
		var m = Menu();
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal("1366x768", m.resolutionText.text);
		// Volume 0.7 shows as slider value 7. A single Left later moves it to 6, giving volume
		// 0.6.
		Assert.Equal(new float[] { 3, 1, 7 }, new[] { m.resolution.value, m.effects.value, m.volume.value });
		Assert.True(m.fullscreenCheckmark.activeSelf);
		Assert.True(m.musicCheckmark.activeSelf);
		Assert.Same(m.set.gameObject, Selected);

		// From Set, each Up goes one row higher: music, volume, fullscreen, effects, resolution.
		Keys(KeyCode.UpArrow, KeyCode.Return);
		Assert.False(m.musicCheckmark.activeSelf);
		Assert.False(GameObject.Find("GameMusic(Clone)").audio.isPlaying);
		Keys(KeyCode.UpArrow, KeyCode.LeftArrow);
		Assert.Equal(0.6f, AudioListener.volume, 3);
		Keys(KeyCode.UpArrow, KeyCode.Return);
		Assert.False(Screen.fullScreen);
		Assert.False(m.fullscreenCheckmark.activeSelf);
		Keys(KeyCode.UpArrow, KeyCode.LeftArrow);
		Assert.Equal(0, PlayerPrefs.GetInt("Effects"));
		Keys(KeyCode.UpArrow, KeyCode.RightArrow);
		Assert.Equal("1600x900", m.resolutionText.text);
		// Stepping the resolution slider only changes its text. Screen.width stays 1366 until the
		// five Downs back to Set and Return apply 1600.
		Assert.Equal(1366, Screen.width);
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal(1600, Screen.width);
		Assert.True(m.mainPanel.activeSelf);
		Assert.False(m.optionsPanel.activeSelf);

		// Passing through the Loading scene brings back MainMenu, and the music stays stopped.
		Application.LoadLevel("Loading");
		EngineHost.Run(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(GameObject.Find("GameMusic(Clone)").audio.isPlaying);
		Assert.Empty(EngineHost.errors);
	}

	static void Controls()
	{
		Menu();
		// Two Downs from Play select Controls.
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
	}

	[Fact]
	public void J06_ControlsShowListenForAndResetTheBindings()
	{
		Controls();
		var m = Scenes.menu;
		Assert.Equal("Keyboard", m.inputText.text);
		Assert.Equal("W", m.actionTexts[2].text);
		// Four Downs reach action 2. Return makes it listen, and K becomes its binding, which is
		// saved at once as the Save() string.
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.K);
		Assert.Equal("K", m.actionTexts[2].text);
		Assert.Equal(OperationController.playerActions.Save(), PlayerPrefs.GetString("Operation"));
		// Return listens again, and Escape cancels, leaving K and turning navigation events back
		// on.
		Keys(KeyCode.Return, KeyCode.Escape);
		Assert.Equal("K", m.actionTexts[2].text);
		Assert.True(m.eventSystem.sendNavigationEvents);

		EngineHost.Reset();
		// Clearing the static means the K seen after the reset is rebuilt rather than taken from
		// the in-memory object.
		OperationController.playerActions = null;
		EngineHost.SetJoysticks("Pad");
		Controls();
		m = Scenes.menu;
		Assert.Equal("K", m.actionTexts[2].text);
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal("Pad", m.inputText.text);
		Assert.False(m.actions[0].interactable);
		Keys(KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow);
		Assert.Same(m.actions[6].gameObject, Selected);
		Assert.Equal("Y", m.actionTexts[6].text);
		// JoystickButton0 starts listening. JoystickButton7 leaves Y in place, while
		// JoystickButton4 then binds Left Bumper.
		Keys(KeyCode.JoystickButton0, KeyCode.JoystickButton7);
		Assert.Equal("Y", m.actionTexts[6].text);
		Keys(KeyCode.JoystickButton0, KeyCode.JoystickButton4);
		Assert.Equal("Left Bumper", m.actionTexts[6].text);
		// The row below the last action resets everything: Y returns, and the saved string equals
		// the default bindings.
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal("Y", m.actionTexts[6].text);
		Assert.Equal(PlayerActions.CreateWithDefaultBindings().Save(), PlayerPrefs.GetString("Operation"));
		Assert.Empty(EngineHost.errors);
	}

	/// <summary>
	/// Holds the axis for the given number of frames, then spends one frame at zero, so each call
	/// is a single push and release.
	/// </summary>
	static void Push(string axis, float value, int frames)
	{
		EngineHost.SetAxis(axis, value);
		EngineHost.Frames(frames);
		EngineHost.SetAxis(axis, 0);
		EngineHost.Frame();
	}

	[Fact]
	public void J07_PadMovesTheSelectionOncePerPushNudgesSlidersAndSubmits()
	{
		EngineHost.SetJoysticks("Pad");
		var m = Menu();
		// A positive DPadY acts as Down here: Play moves to Options, and a three-frame hold still
		// moves only one row.
		Push("DPadY", 1, 3);
		Assert.Same(m.options.gameObject, Selected);
		Push("LeftStickY", 1, 3);
		Assert.Same(m.controls.gameObject, Selected);
		Push("DPadY", -1, 3);
		Assert.Same(m.options.gameObject, Selected);
		Keys(KeyCode.JoystickButton0);
		Assert.True(m.optionsPanel.activeSelf);
		Push("DPadY", -1, 1);
		Push("LeftStickY", -1, 1);
		Assert.Same(m.volume.gameObject, Selected);
		Push("DPadX", -1, 3);
		// Three frames of DPadX at -1 lower the volume by one 0.1 step, from 1 to 0.9.
		Assert.Equal(0.9f, AudioListener.volume, 3);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J08_TheMusicFromTheMenuLowersItsPitchForTheGhostInALevel()
	{
		Scenes.Register();
		EngineHost.Start(Scenes.First);
		EngineHost.Run(1);
		AudioSource music = GameObject.Find("GameMusic(Clone)").audio;
		// The level is built over the running menu music, and its callback switches that music to
		// the levels clip.
		new LevelScene(l => Scenes.MusicChange(Scenes.levelsMusic));
		EngineHost.Frames(2);
		EngineHost.Tap(KeyCode.G);
		EngineHost.Frame();
		// Each G tap flips the pitch between 0.96 and 1 within a single frame.
		Assert.Equal(0.96f, music.pitch);
		EngineHost.Tap(KeyCode.G);
		EngineHost.Frame();
		Assert.Equal(1f, music.pitch);
	}

	[Fact]
	public void J08_OneMusicLivesAcrossScenesAndChangesOnlyForAnotherClip()
	{
		Scenes.Register();
		EngineHost.RegisterScene("Level102", () => Scenes.MusicChange(Scenes.levelsMusic));
		EngineHost.Start(Scenes.First);
		EngineHost.Run(1);
		AudioSource music = GameObject.Find("GameMusic(Clone)").audio;
		Assert.Same(Scenes.mainMenuMusic, music.clip);
		EngineHost.Run(9);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType<GameMusic>());
		Assert.Same(music, GameObject.Find("GameMusic(Clone)").audio);
		// After 10 s the source has played for more than 9 s, so the one GameMusic kept playing
		// from the splash through MainMenu.
		Assert.True(music.isPlaying && music.time > 9);
		Application.LoadLevel("Level102");
		EngineHost.Frame();
		Assert.Same(music, Object.FindObjectsOfType<GameMusic>().Single().audio);
		Assert.Same(Scenes.levelsMusic, music.clip);
		// Loading Level102 keeps the same source, swaps the clip and restarts it near 0 s.
		Assert.True(music.isPlaying && music.time < 0.1f);
		Assert.Empty(EngineHost.errors);
	}
}
