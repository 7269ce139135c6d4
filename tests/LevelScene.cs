/*
 * Builds the standing objects of a level inside EngineHost so that tests can drive them. The
 * constructor registers BuildAll under a scene name and starts that scene. The static helpers
 * create objects and components and fill private fields by name through EngineHost.SetField, so
 * the references a scene would carry are set by hand. BuildAll goes in dependency order: camera
 * and event system, then canvas, controls and keypad, then the Panel, which PauseAndDeath writes
 * into, then the players and Finish, and last the optional callback. Every built object stays in a
 * public field so tests can reach it afterwards.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The objects every level holds, built and wired as a level scene would hold them: the Panel (HUD,
/// kills, prefabs of InControl and the narrator) with player1 (the girl) and player2 (the ghost), the camera, the
/// EventSystem, the controls (OperationController) and the KeyPad, the pause/death panel (Pauser, Buttons,
/// KillTriggerMain) with blur and black canvas, and the Finish. A test adds its level's own objects in
/// <c>extra</c>, which runs inside the same build, before anything wakes.</summary>
public class LevelScene
{
	public Panel panel;
	public GameObject player1, player2, camera, keyPadPanel;
	public KeyPad keyPad;
	public Pauser pauser;
	public Buttons buttons;
	public KillTriggerMain killTriggerMain;
	public Finish finish;
	public GameObject uiPauser, uiOperationPanel;
	public Button uiContinue, uiOperation, uiRestart, uiMainMenu, uiOperationBack;
	public BlurEffect blur;
	public CanvasBlack canvasBlack;
	public EventSystem eventSystem;
	public Text uiKeyPadText, uiBombs, uiKills, uiTime;
	public Image uiHealth;
	/// <summary>
	/// Eleven sprites, health0 to health10, one per index. They are made at field initialization,
	/// so they already exist when BuildAll hands the array to the Panel.
	/// </summary>
	public Sprite[] healthSprites = Enumerable.Range(0, 11).Select(i => Sprite.Create("health" + i)).ToArray();

	public LevelScene(Action<LevelScene> extra = null, string name = "Level102")
	{
		// The lambda captures extra so that the callback reaches BuildAll. The scene must be
		// registered under the name before Start can find it by that name.
		EngineHost.RegisterScene(name, () => BuildAll(extra));
		EngineHost.Start(name);
	}

	/// <summary>
	/// Each pair becomes its own SetField call, in the order given, after AddComponent. If a name
	/// appears twice, the later value overwrites the earlier one.
	/// </summary>
	public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		foreach (var f in fields) EngineHost.SetField(c, f.field, f.value);
		return c;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 local)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so the offset is measured from the parent. For
		// example, (0.3, -1.1, 0) lands below and to the right of a player's pivot.
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	public static Text UiText(GameObject parent, string name)
	{
		return Child(parent, name, Vector3.zero).AddComponent<Text>();
	}

	public static Button UiButton(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
	{
		Button b = Child(parent, name, Vector3.zero).AddComponent<Button>();
		// A null action adds no listener. This is how Left, Right and the keypad's Continue are
		// built.
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static GameObject Prefab(string name, params Type[] types)
	{
		return EngineHost.Prefab(new GameObject(name, types));
	}

	/// <summary>
	/// Every player gets four probe children at mirrored offsets (ground checks at x ±0.3, front
	/// checks at y ±0.3) and a Body with an Animator.
	/// </summary>
	GameObject Player(string name, string tag, bool active)
	{
		GameObject p = new GameObject(name, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
		p.tag = tag;
		Child(p, "GroundCheck1", new Vector3(0.3f, -1.1f, 0));
		Child(p, "GroundCheck2", new Vector3(-0.3f, -1.1f, 0));
		Child(p, "FrontCheck1", new Vector3(0.6f, 0.3f, 0));
		Child(p, "FrontCheck2", new Vector3(0.6f, -0.3f, 0));
		Child(p, "Body", Vector3.zero).AddComponent<Animator>();
		// The ghost flag is true only when the tag is "Player2". jumpClips holds land at index 0
		// and jump at index 1.
		Add<PlayerControl>(p, ("ghost", tag == "Player2"), ("jumpClips", new[] { AudioClip.Create("land", 0.3f), AudioClip.Create("jump", 0.3f) }));
		// The active state is applied last, after every child and component is attached. player2
		// is built inactive.
		p.SetActive(active);
		return p;
	}

	void BuildAll(Action<LevelScene> extra)
	{
		camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener), typeof(CameraFollow));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		blur = camera.AddComponent<BlurEffect>();
		// The blur component starts disabled on the camera.
		blur.enabled = false;

		GameObject es = new GameObject("EventSystem");
		eventSystem = es.AddComponent<EventSystem>();
		es.AddComponent<StandaloneInputModule>();

		// The CanvasGroup added here is later handed to Buttons as uiPanel.
		GameObject canvas = new GameObject("Canvas", typeof(Canvas), typeof(CanvasGroup));
		uiBombs = UiText(canvas, "Bombs");
		uiKills = UiText(canvas, "Kills");
		uiTime = UiText(canvas, "Time");
		uiHealth = Child(canvas, "Health", Vector3.zero).AddComponent<Image>();

		GameObject controls = Child(canvas, "Operation", Vector3.zero);
		// OperationController receives seven action texts, Action0 to Action6, and the shared
		// event system.
		Add<OperationController>(controls, ("inputText", UiText(controls, "Input")),
			("left", UiButton(controls, "Left", null)), ("right", UiButton(controls, "Right", null)),
			("ActionIndex", Enumerable.Range(0, 7).Select(i => UiText(controls, "Action" + i)).ToArray()),
			("eventSystem", eventSystem));
		// This panel must exist before PauseAndDeath, which parents the Back button under it and
		// hands it to Pauser and Buttons. A null parent would throw in Child.
		uiOperationPanel = Child(controls, "OperationPanel", Vector3.zero);
		uiOperationPanel.SetActive(false);
		canvasBlack = Child(canvas, "Black", Vector3.zero).AddComponent<CanvasBlack>();
		canvasBlack.gameObject.AddComponent<Image>();

		GameObject kp = new GameObject("KeyPad", typeof(AudioSource));
		kp.tag = "KeyPad";
		keyPad = kp.AddComponent<KeyPad>();
		keyPadPanel = Child(kp, "Panel", Vector3.zero);
		uiKeyPadText = UiText(keyPadPanel, "Code");
		// The key lambdas capture this local, so every button keeps calling this KeyPad even if
		// the keyPad field is later reassigned.
		KeyPad k = keyPad;
		EngineHost.SetField(k, "uiText", uiKeyPadText);
		// Range(1, 9) gives keys 1 to 9 and no 0. Each Select call gets its own i, so Key5 sends
		// "5" and not the last value.
		EngineHost.SetField(k, "uiKeys", Enumerable.Range(1, 9).Select(i => UiButton(keyPadPanel, "Key" + i, () => k.ButtonNumber(i.ToString()))).ToArray());
		EngineHost.SetField(k, "uiDelete", UiButton(keyPadPanel, "Delete", k.Delete));
		EngineHost.SetField(k, "uiEnter", UiButton(keyPadPanel, "Enter", k.Enter));
		EngineHost.SetField(k, "uiExit", UiButton(keyPadPanel, "Exit", k.Exit));
		EngineHost.SetField(k, "uiContinue", UiButton(keyPadPanel, "Continue", null));
		EngineHost.SetField(k, "eventSystem", eventSystem);
		EngineHost.SetField(k, "keyPadFalse", AudioClip.Create("keyPadFalse", 0.5f));
		EngineHost.SetField(k, "gray", Color.gray);
		EngineHost.SetField(k, "green", Color.green);
		EngineHost.SetField(k, "red", Color.red);
		k.uiKeyPad = keyPadPanel;
		// The keypad panel is hidden only after all of its children are wired.
		keyPadPanel.SetActive(false);

		GameObject p = new GameObject("Panel", typeof(ScorePanel));
		p.tag = "Panel";
		panel = Add<Panel>(p, ("inControl", Prefab("InControl", typeof(InControl.InControlManager))),
			("dialogue", DialoguePrefab()), ("uiBombs", uiBombs), ("uiKills", uiKills), ("uiTime", uiTime),
			("uiHealth", uiHealth), ("healthSprites", healthSprites));
		panel.CanvasBlack = canvasBlack;
		// This call has to follow the Panel's creation because it assigns panel.pauser. Called
		// earlier, panel would be null.
		PauseAndDeath(canvas);
		// The girl's scripts run after the Pauser's.
		player1 = Player("Player1", "Player", true);
		Add<PlayerHealth>(player1, ("health", 5));
		// The girl starts with 5 health and 3 bombs. Each Explosive call makes a fresh Explosion
		// prefab.
		Add<BombDrop>(player1, ("bombCount", 3), ("bomb", Explosive<Bomb>("Bomb")));
		Add<GhostButton>(player1, ("ghostExplosion", Prefab("GhostExplosion")));
		// The rocket field takes the Rigidbody2D of the Rocket prefab, not its GameObject.
		EngineHost.SetField(player1.GetComponent<PlayerControl>(), "rocket", Explosive<Rocket>("Rocket").GetComponent<Rigidbody2D>());
		player2 = Player("Player2", "Player2", false);
		Add<PlayerHealth>(player2, ("health", 5));
		panel.player1 = player1;
		panel.player2 = player2;
		panel.finish = new GameObject("Finish");
		finish = panel.finish.AddComponent<Finish>();

		// The callback runs after every field above is set, so it can use l.panel, l.keyPad or
		// l.keyPadPanel.
		if (extra != null) extra(this);
	}

	void PauseAndDeath(GameObject canvas)
	{
		// Pauser and Buttons share one object. The four pause buttons bind directly to Buttons
		// methods, and Back is placed under uiOperationPanel.
		panel.pauser = new GameObject("Pauser", typeof(AudioSource));
		pauser = panel.pauser.AddComponent<Pauser>();
		buttons = panel.pauser.AddComponent<Buttons>();
		uiPauser = Child(canvas, "PauserPanel", Vector3.zero);
		Text title = UiText(uiPauser, "Title");
		Buttons b = buttons;
		uiContinue = UiButton(uiPauser, "Continue", b.Continue);
		uiOperation = UiButton(uiPauser, "Controls", b.Operation);
		uiRestart = UiButton(uiPauser, "Restart", b.Restart);
		uiMainMenu = UiButton(uiPauser, "MainMenu", b.MainMenu);
		uiOperationBack = UiButton(uiOperationPanel, "Back", b.OperationPanelBack);
		// The pause panel is hidden after its children are built, and then handed to the Pauser.
		uiPauser.SetActive(false);
		EngineHost.SetField(pauser, "uiPauser", uiPauser);
		EngineHost.SetField(pauser, "uiOperationPanel", uiOperationPanel);
		EngineHost.SetField(pauser, "uiText", title);
		EngineHost.SetField(pauser, "uiContinue", uiContinue);
		EngineHost.SetField(pauser, "eventSystem", eventSystem);
		EngineHost.SetField(pauser, "Buttons", b);
		EngineHost.SetField(b, "uiPanel", canvas.GetComponent<CanvasGroup>());
		EngineHost.SetField(b, "uiOperationPanel", uiOperationPanel);
		EngineHost.SetField(b, "uiOperation", uiOperation);
		EngineHost.SetField(b, "uiOperationPanelBack", uiOperationBack);
		EngineHost.SetField(b, "eventSystem", eventSystem);
		// KillTriggerMain is wired to the same pause panel, title text, Continue button and event
		// system as the Pauser, plus Restart and its own sound.
		killTriggerMain = Add<KillTriggerMain>(new GameObject("KillTriggerMain"), ("uiPauser", uiPauser), ("uiText", title),
			("uiContinue", uiContinue), ("uiRestart", uiRestart), ("eventSystem", eventSystem),
			("SoundKillTriggerMain", AudioClip.Create("died", 1f)));
	}

	/// <summary>A prefab of a bomb, a dynamite or a rocket (its collider a trigger) with its explosion.</summary>
	public static GameObject Explosive<T>(string name) where T : Component
	{
		// Only Rocket gets layer 0 and a trigger collider. Every other type gets layer 8 and a
		// solid collider. For example, Explosive<Bomb>("Bomb") gives layer 8, a non-trigger
		// collider and the tag "Bomb", since the tag is always the name.
		GameObject go = new GameObject(name, typeof(Rigidbody2D), typeof(CircleCollider2D));
		bool rocket = typeof(T) == typeof(Rocket);
		go.layer = rocket ? 0 : 8;
		go.tag = name;
		go.GetComponent<Collider2D>().isTrigger = rocket;
		Add<T>(go, ("explosion", Prefab("Explosion")));
		return EngineHost.Prefab(go);
	}

	static GameObject DialoguePrefab()
	{
		// The prefab is tagged "Dialogue", which NarratorTests uses to find the voice source with
		// FindGameObjectWithTag.
		GameObject d = new GameObject("Dialogue", typeof(AudioSource), typeof(Dialogue));
		d.tag = "Dialogue";
		return EngineHost.Prefab(d);
	}
}
