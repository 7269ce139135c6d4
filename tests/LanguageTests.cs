/*
 * Builds a main-menu scene by hand to check the language slider and the UIText labels as the
 * language changes, and also checks PanelIntro's pause labels. Menu is registered as the MainMenu
 * scene, so each load runs it again and reassigns the menu, slider and label fields.
 * StartMenuInOptions loads the scene, runs a frame, opens the options panel and runs another
 * frame. The slider's change event is what calls LanguageSlider, so setting the value the slider
 * already holds changes nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's language slider and its UIText labels (J04's language part, J05), and PanelIntro's pause labels.</summary>
public class LanguageTests : EngineTest
{
	/// <summary>
	/// One font shared by all labels, so the tests can tell UIText's swap to Arial from the restore
	/// to the label's own font.
	/// </summary>
	static readonly Font custom = new Font("Custom");
	MainMenuController menu;
	Slider slider;
	Text play, language, percent;

	/// <summary>The objects MainMenuController's Start, Update and options touch, with UIText labels: "play" on the
	/// main panel, "language" and a fontOnly "7%" on the options panel.</summary>
	void Menu()
	{
		GameObject go = new GameObject("Menu", typeof(AudioSource), typeof(Animator));
		GameObject main = LevelScene.Child(go, "Main", Vector3.zero), options = LevelScene.Child(go, "Options", Vector3.zero);
		GameObject press = LevelScene.Child(go, "Press", Vector3.zero);
		options.SetActive(false);
		press.SetActive(false);
		play = Label(main, "play", false);
		language = Label(options, "language", false);
		// With fontOnly set, this label keeps its "7%" text and only has its font changed.
		percent = Label(options, "7%", true);
		slider = Slider(options, 12);
		// Together with maxValue 12 and whole numbers, this gives the language slider the range 1
		// to 12.
		slider.minValue = 1;
		menu = LevelScene.Add<MainMenuController>(go, ("uiMainPanel", main), ("uiOptionsPanel", options), ("uiFinalPanelPress", press),
			("Animator", go.GetComponent<Animator>()), ("logo", go.transform), ("uiLanguageSlider", slider),
			("uiPlay", LevelScene.UiButton(main, "Play", null)), ("uiOptionsPanelSet", LevelScene.UiButton(options, "Set", null)),
			("uiResolutionText", LevelScene.UiText(options, "Res")), ("uiEffectsText", LevelScene.UiText(options, "Fx")),
			("uiOptionsBackText", LevelScene.UiText(options, "Back")), ("uiResolutionSlider", Slider(options, 1)),
			("uiEffectsSlider", Slider(options, 2)), ("uiVolume", Slider(options, 10)),
			("uiFullscreenCheckmark", LevelScene.Child(options, "Full", Vector3.zero)), ("uiMusicCheckmark", LevelScene.Child(options, "Music", Vector3.zero)),
			("eventSystem", new GameObject("EventSystem").AddComponent<EventSystem>()), ("puppet", LevelScene.Prefab("Puppet")),
			("levels", new[] { LevelScene.UiButton(main, "L0", null), LevelScene.UiButton(main, "L1", null) }));
		// Added once the controller exists; with the stub's setter, only a value that differs from
		// the current one reaches LanguageSlider.
		slider.onValueChanged.AddListener(v => menu.LanguageSlider());
	}

	static Slider Slider(GameObject panel, float max)
	{
		Slider s = LevelScene.Child(panel, "Slider", Vector3.zero).AddComponent<Slider>();
		s.maxValue = max;
		s.wholeNumbers = true;
		return s;
	}

	static Text Label(GameObject panel, string key, bool fontOnly)
	{
		Text t = LevelScene.UiText(panel, key);
		t.text = key;
		t.font = custom;
		LevelScene.Add<UIText>(t.gameObject, ("fontOnly", fontOnly));
		return t;
	}

	void StartMenuInOptions()
	{
		EngineHost.RegisterScene("MainMenu", Menu);
		EngineHost.Start("MainMenu");
		EngineHost.Frame();
		menu.Options();
		EngineHost.Frame();
	}

	[Fact]
	public void J05_UITextShowsTheChosenLanguageAndArialForChinese()
	{
		StartMenuInOptions();
		Assert.Equal(("Play", "Language"), (play.text, language.text));
		// The check for labels with no UIText takes a Text with no parents too.
		Make("Title", typeof(Text), typeof(FindText));
		EngineHost.Frame();

		// Value 7 rewrites the language label and gives it the built-in Arial font; the fontOnly
		// label gets Arial too but keeps its text.
		slider.value = 7;
		EngineHost.Frame();
		Assert.Equal("语言", language.text);
		Assert.Equal("Arial (UnityEngine.Font)", language.font.ToString());
		Assert.Equal(("7%", "Arial"), (percent.text, percent.font.name));

		// Back at 1, the label reads "Language" again and both labels get the custom font back.
		slider.value = 1;
		EngineHost.Frame();
		Assert.Equal(("Language", custom, custom), (language.text, language.font, percent.font));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J04_LanguageSliderStoresReloadsAndRewritesTheMenu()
	{
		StartMenuInOptions();
		MainMenuController first = menu;

		// Setting 2 stores "Russian" and rewrites the open panel's labels in the same call, with
		// no frame between.
		slider.value = 2;
		Assert.Equal("Russian", PlayerPrefs.GetString("language"));
		Assert.Equal(("Язык", "7%"), (language.text, percent.text));

		// OptionsPanelSet reloads the scene; two frames later a new controller exists, the rebuilt
		// play label is in the stored language, and reopening options shows the slider at the
		// stored 2.
		menu.OptionsPanelSet();
		EngineHost.Frames(2);
		Assert.NotSame(first, menu);
		Assert.Equal("Играть", play.text);
		menu.Options();
		Assert.Equal(2, slider.value);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J05_PanelIntroPausesWithLabelsInTheChosenLanguage()
	{
		// The language is stored before PanelIntro exists; a click at (40, 40) and one frame
		// later, GUI.labels holds the two labels it drew, in that language.
		PlayerPrefs.SetString("language", "Russian");
		Make("PanelIntro", typeof(AudioSource), typeof(PanelIntro));
		EngineHost.Frame();
		EngineHost.Click(40, 40);
		EngineHost.Frame();
		Assert.Equal(new[] { "Пауза", "Игра приостановлена" }, GUI.labels);
		Assert.Empty(EngineHost.errors);
	}
}
