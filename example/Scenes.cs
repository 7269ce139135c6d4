using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The scenes the host builds (scenes themselves are not written: this code builds their objects). Art and
/// sound are blank placeholders.</summary>
public static class Scenes
{
	public const string First = "Splash";

	/// <summary>The music clips of the GameMusic prefab (one set per Register, shared by the scenes).</summary>
	public static AudioClip mainMenuMusic, introMusic, levelsMusic;
	/// <summary>The main menu built last (for the host to read).</summary>
	public static MainMenuScene menu;

	/// <summary>Registers the game's list of scenes; level scenes are not written, so they load empty.</summary>
	public static void Register()
	{
		mainMenuMusic = AudioClip.Create("mainMenu", 120);
		introMusic = AudioClip.Create("intro", 90);
		levelsMusic = AudioClip.Create("levels", 150);
		EngineHost.RegisterScene(First, Splash);
		EngineHost.RegisterScene("MainMenu", () => menu = new MainMenuScene());
		EngineHost.RegisterScene("Loading", Loading);
		for (int i = 1; i <= 11; i++) EngineHost.RegisterScene("Level1" + i.ToString("00"), () => { });
		EngineHost.RegisterScene("Tunnel", () => { });
	}

	static void Splash()
	{
		Camera();
		GameObject z = new GameObject("Zensario", typeof(CanvasGroup));
		Child(z, "Logo").AddComponent<Image>().color = new Color(1, 1, 1, 0);
		Text t = Label(z, "Text", "Zensario", null);
		t.color = new Color(1, 1, 1, 0);
		z.AddComponent<Zensario>();
		new GameObject("DevSettings").AddComponent<DevSettings>();
		new GameObject("SteamManager").AddComponent<SteamManager>();
		GameObject stats = new GameObject("SteamStatsAndAchievements", typeof(AudioSource));
		stats.tag = "SteamStatsAndAchievements";
		stats.audio.playOnAwake = false;
		stats.audio.clip = AudioClip.Create("achievement", 2);
		stats.AddComponent<SteamStatsAndAchievements>();
		MusicChange(mainMenuMusic);
	}

	static void Loading()
	{
		Camera();
		GameObject l = new GameObject("Loading", typeof(CanvasGroup));
		Image spinner = Child(l, "Spinner").AddComponent<Image>();
		spinner.sprite = Sprite.Create("spinner");
		spinner.color = new Color(1, 1, 1, 0);
		Label(l, "Text", "...", null).color = new Color(1, 1, 1, 0);
		l.AddComponent<Loading>();
	}

	public static void Camera()
	{
		GameObject c = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
		c.tag = "MainCamera";
		c.transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>The scene's GameMusicChange, with the GameMusic prefab and the scene's clip.</summary>
	public static void MusicChange(AudioClip clip)
	{
		GameObject music = new GameObject("GameMusic", typeof(AudioSource), typeof(GameMusic));
		music.audio.loop = true;
		GameMusic g = music.GetComponent<GameMusic>();
		g.mainMenu = mainMenuMusic;
		g.intro = introMusic;
		g.levels = levelsMusic;
		GameMusicChange c = new GameObject("GameMusicChange").AddComponent<GameMusicChange>();
		EngineHost.SetField(c, "gameMusic", EngineHost.Prefab(music));
		EngineHost.SetField(c, "audioClip", clip);
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>A Text; with a key, its text is that key and a UIText turns it into the language's text.</summary>
	public static Text Label(GameObject parent, string name, string text, string key)
	{
		Text t = Child(parent, name).AddComponent<Text>();
		t.text = key ?? text;
		if (key != null) t.gameObject.AddComponent<UIText>();
		return t;
	}

	/// <summary>A Button with a label under it (keyed for UIText, or a plain name with a font-only UIText).</summary>
	public static Button Button(GameObject parent, string name, string key, UnityAction onClick)
	{
		Button b = Child(parent, name).AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		Text t = Label(b.gameObject, "Text", name, key);
		if (key == null) t.gameObject.AddComponent<UIText>().fontOnly = true;
		return b;
	}

	public static Text LabelOf(Button b) { return b.transform.Find("Text").GetComponent<Text>(); }

	/// <summary>A whole-number slider calling back on each change.</summary>
	public static Slider Slider(GameObject parent, string name, float min, float max, UnityAction onChange)
	{
		Slider s = Child(parent, name).AddComponent<Slider>();
		s.minValue = min;
		s.maxValue = max;
		s.wholeNumbers = true;
		s.onValueChanged.AddListener(v => onChange());
		return s;
	}

	/// <summary>Explicit navigation: each one's down is the next, each one's up the one before (round when asked).</summary>
	public static void Column(bool round, params Selectable[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			Navigation n = items[i].navigation;
			n.mode = Navigation.Mode.Explicit;
			n.selectOnUp = i > 0 ? items[i - 1] : round ? items.Last() : null;
			n.selectOnDown = i < items.Length - 1 ? items[i + 1] : round ? items[0] : null;
			items[i].navigation = n;
		}
	}
}
