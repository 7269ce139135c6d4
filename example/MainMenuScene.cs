/*
 * Builds the main menu scene's objects in code when constructed and keeps handles to them in
 * public fields. It sets up the camera, the EventSystem and the joystick controller first, then
 * the MainMenuController, then the canvas panels. The buttons and sliders on those panels call
 * back into that controller or into the OperationController. Explicit navigation is laid over each
 * panel. Once every object exists, the controller's serialized fields are handed their objects by
 * name through EngineHost.SetField, and the scene's music is set last.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The "MainMenu" scene: the MainMenuController with every serialized field wired, its panels (main, level
/// grid, options, controls, exit, final), the EventSystem with explicit navigation, the Puppet prefab, the
/// JoystickController and the scene's music. The fields name what the host (or a test) may look at.</summary>
public class MainMenuScene
{
	public MainMenuController controller;
	public EventSystem eventSystem;
	public GameObject mainPanel, playPanel, optionsPanel, operationPanel, exitPanel, finalPanel;
	public Button play, options, controls, exit, playBack, fullscreen, music, set, input, reset, operationBack, yes, no;
	/// <summary>
	/// The array sizes match the loops below: 13 level slots and 7 bindable actions.
	/// </summary>
	public Button[] levels = new Button[13], actions = new Button[7];
	public Text[] levelsText = new Text[13], actionTexts = new Text[7];
	public Image[] levelsImage = new Image[13];
	public Slider language, resolution, effects, volume;
	public Text resolutionText, effectsText, inputText;
	public GameObject fullscreenCheckmark, musicCheckmark;
	public OperationController operation;

	public MainMenuScene()
	{
		Scenes.Camera();
		GameObject es = new GameObject("EventSystem");
		eventSystem = es.AddComponent<EventSystem>();
		es.AddComponent<StandaloneInputModule>();
		new GameObject("JoystickController").AddComponent<JoystickController>();

		GameObject menu = new GameObject("MainMenu", typeof(AudioSource));
		AudioClip press = AudioClip.Create("buttonPress", 0.2f);
		menu.audio.clip = press;
		menu.audio.playOnAwake = false;
		// The controller must exist before any button is made, because its methods are bound as
		// click handlers.
		MainMenuController c = controller = menu.AddComponent<MainMenuController>();
		GameObject logo = new GameObject("Logo", typeof(SpriteRenderer));
		logo.transform.position = new Vector3(0, 28, 0);
		GameObject canvas = new GameObject("Canvas", typeof(Canvas), typeof(Animator));

		mainPanel = Scenes.Child(canvas, "Main");
		play = Scenes.Button(mainPanel, "Play", "play", c.Play);
		options = Scenes.Button(mainPanel, "Options", "options", c.Options);
		controls = Scenes.Button(mainPanel, "Controls", "controls", c.Operation);
		exit = Scenes.Button(mainPanel, "Exit", "exit", c.Exit);
		Scenes.Column(false, play, options, controls, exit);

		playPanel = Scenes.Child(canvas, "Levels", false);
		Scenes.Label(playPanel, "Title", null, "levels");
		SpriteState glass = new SpriteState { highlightedSprite = Sprite.Create("glassHighlighted"), pressedSprite = Sprite.Create("glassPressed") };
		for (int i = 0; i < 13; i++)
		{
			// The index is formatted as two digits, so i = 0 gives "Level100", i = 5 gives
			// "Level105" and i = 12 gives "Level112".
			string name = "Level1" + i.ToString("00");
			// Only slots 1 to 11 start active; Level100 and Level112 are built but hidden.
			Button b = levels[i] = Scenes.Child(playPanel, name, i > 0 && i < 12).AddComponent<Button>();
			b.spriteState = glass;
			// Only Level101 can be clicked at first; Program's Describe reports the others as
			// "(locked)".
			b.interactable = i == 1;
			// name is declared inside the loop, so each listener keeps its own level name rather
			// than the last one.
			b.onClick.AddListener(() => c.LoadLevel(name));
			// The percent text and the image start disabled, and the controller receives these
			// arrays later through the levelsText and levelsImage fields.
			levelsText[i] = Scenes.Label(b.gameObject, "Percent", "", null);
			levelsText[i].enabled = false;
			levelsImage[i] = Scenes.Child(b.gameObject, "Image").AddComponent<Image>();
			levelsImage[i].sprite = Sprite.Create(name);
			levelsImage[i].enabled = false;
		}
		playBack = Scenes.Button(playPanel, "Back", "back", c.PlayPanelBack);
		// Links only the active slots 1 to 11: left and right stop at both ends, and down always
		// leads to Back.
		for (int i = 1; i < 12; i++)
		{
			Navigation n = levels[i].navigation;
			n.selectOnLeft = i > 1 ? levels[i - 1] : null;
			n.selectOnRight = i < 11 ? levels[i + 1] : null;
			n.selectOnDown = playBack;
			levels[i].navigation = n;
		}
		// Back leads up only, to the first playable level; its other directions stay empty.
		playBack.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = levels[1] };

		optionsPanel = Scenes.Child(canvas, "Options", false);
		Scenes.Label(optionsPanel, "LanguageLabel", null, "language");
		// Scenes.Slider makes every slider whole-numbered, so these give 12 languages, 2
		// resolution steps, 3 effect levels and 11 volume steps.
		language = Scenes.Slider(optionsPanel, "Language", 1, 12, c.LanguageSlider);
		Scenes.Label(optionsPanel, "ResolutionLabel", null, "resolution");
		resolution = Scenes.Slider(optionsPanel, "Resolution", 0, 1, c.ResolutionSlider);
		resolutionText = Scenes.Label(optionsPanel, "ResolutionValue", "", null);
		Scenes.Label(optionsPanel, "EffectsLabel", null, "effects");
		effects = Scenes.Slider(optionsPanel, "Effects", 0, 2, c.EffectsSlider);
		effectsText = Scenes.Label(optionsPanel, "EffectsValue", "", null);
		fullscreen = Scenes.Button(optionsPanel, "Fullscreen", "fullscreen", c.Fullscreen);
		// The checkmark starts inactive; Program's Describe prints its activeSelf as [x] or [ ].
		fullscreenCheckmark = Scenes.Child(fullscreen.gameObject, "Checkmark", false);
		Scenes.Label(optionsPanel, "VolumeLabel", null, "volume");
		volume = Scenes.Slider(optionsPanel, "Volume", 0, 10, c.Volume);
		music = Scenes.Button(optionsPanel, "Music", "music", c.Music);
		musicCheckmark = Scenes.Child(music.gameObject, "Checkmark", false);
		// With a null key, the label is the plain name "Set" with a font-only UIText, and that
		// label is passed to the controller as uiOptionsBackText.
		set = Scenes.Button(optionsPanel, "Set", null, c.OptionsPanelSet);
		Scenes.Column(true, language, resolution, effects, fullscreen, volume, music, set);

		operationPanel = Scenes.Child(canvas, "Controls", false);
		OperationController o = operation = operationPanel.AddComponent<OperationController>();
		input = Scenes.Button(operationPanel, "Input", null, o.Input);
		inputText = Scenes.LabelOf(input);
		string[] names = { "Left", "Right", "Jump", "Shot", "Bomb", "Use", "Ghost" };
		for (int i = 0; i < 7; i++)
		{
			// A per-iteration copy of i; if the lambda captured the loop variable itself, every
			// button would call o.Button(7) after the loop ends.
			int index = i;
			actions[i] = Scenes.Button(operationPanel, names[i], null, () => o.Button(index));
			actionTexts[i] = Scenes.Label(actions[i].gameObject, "Binding", "", null);
		}
		reset = Scenes.Button(operationPanel, "Reset", null, o.Reset);
		operationBack = Scenes.Button(operationPanel, "Back", "back", c.OperationPanelBack);
		// Orders the column as Input, the seven actions, Reset and Back, wrapping from Back to
		// Input and from Input to Back.
		Scenes.Column(true, new Selectable[] { input }.Concat(actions).Concat(new Selectable[] { reset, operationBack }).ToArray());
		EngineHost.SetField(o, "inputText", inputText);
		// Left and Right are the first two action buttons, in the same order as the names array.
		EngineHost.SetField(o, "left", actions[0]);
		EngineHost.SetField(o, "right", actions[1]);
		EngineHost.SetField(o, "ActionIndex", actionTexts);
		EngineHost.SetField(o, "eventSystem", eventSystem);

		exitPanel = Scenes.Child(canvas, "ExitQuestion", false);
		Scenes.Label(exitPanel, "Question", null, "exitQuestion");
		yes = Scenes.Button(exitPanel, "Yes", "yes", c.ExitPanelYes);
		no = Scenes.Button(exitPanel, "No", "no", c.ExitPanelNo);
		Scenes.Column(false, yes, no);

		finalPanel = Scenes.Child(canvas, "Final", false);
		// Created inactive under an already inactive panel.
		GameObject finalPress = Scenes.Child(finalPanel, "Press", false);

		// Name and value pairs for the controller's fields, applied only after every object they
		// refer to exists.
		var fields = new (string, object)[] {
			("uiMainPanel", mainPanel), ("uiPlayPanel", playPanel), ("uiOperationPanel", operationPanel),
			("uiOptionsPanel", optionsPanel), ("uiExitPanel", exitPanel), ("Animator", canvas.GetComponent<Animator>()),
			("logo", logo.transform), ("uiPlay", play), ("uiLevel1", levels[1]), ("uiExit", exit), ("uiExitPanelNo", no),
			("uiOperationPanelBack", operationBack), ("uiOptions", options), ("uiOptionsPanelSet", set),
			("uiResolutionText", resolutionText), ("uiEffectsText", effectsText),
			("uiOptionsBackText", Scenes.LabelOf(set)), ("uiLanguageSlider", language),
			("uiResolutionSlider", resolution), ("uiEffectsSlider", effects), ("uiFullscreenCheckmark", fullscreenCheckmark),
			("uiMusicCheckmark", musicCheckmark), ("uiVolume", volume), ("eventSystem", eventSystem),
			("uiFinalPanel", finalPanel), ("uiFinalPanelPress", finalPress), ("buttonPress", press),
			("demoGlassGrey", Sprite.Create("demoGlassGrey")), ("levels", levels), ("levelsText", levelsText),
			("levelsImage", levelsImage), ("puppet", Puppet()) };
		foreach (var f in fields) EngineHost.SetField(c, f.Item1, f.Item2);

		// Adds a GameMusicChange carrying the main menu clip, as the splash scene does.
		Scenes.MusicChange(Scenes.mainMenuMusic);
	}

	/// <summary>The Puppet prefab: two puppets on their bases, the quote (shown on request) and the lens flare.</summary>
	static GameObject Puppet()
	{
		GameObject p = new GameObject("Puppet");
		p.tag = "Puppet";
		Puppet puppet = p.AddComponent<Puppet>();
		// Runs for i = 1 and 2, filling puppet1Trs and base1Anim, then puppet2Trs and base2Anim.
		for (int i = 1; i <= 2; i++)
		{
			GameObject one = Scenes.Child(p, "Puppet" + i);
			one.AddComponent<SpriteRenderer>().sprite = Sprite.Create("puppet" + i);
			EngineHost.SetField(puppet, "puppet" + i + "Trs", one.transform);
			EngineHost.SetField(puppet, "base" + i + "Anim", Scenes.Child(one, "Base").AddComponent<Animator>());
		}
		Scenes.Child(p, "Flare").AddComponent<LensFlare>();
		Text quote = Scenes.Label(p, "Quote", "quote", null);
		// The quote starts at alpha 0, so Program's Show skips it until something raises it.
		quote.color = new Color(1, 1, 1, 0);
		ContentSizeFitter fitter = quote.gameObject.AddComponent<ContentSizeFitter>();
		fitter.enabled = false;
		EngineHost.SetField(puppet, "uiText", quote);
		EngineHost.SetField(puppet, "ContentSizeFitter", fitter);
		// The built object is handed to EngineHost.Prefab, and its result is what the controller's
		// puppet field gets.
		return EngineHost.Prefab(p);
	}
}
