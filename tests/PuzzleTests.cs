/*
 * Plays through the puzzle chains of levels 106 to 110 in scenes built in code, with one fact per
 * level and one for the helper countdown running out. Each test declares locals and fills them in
 * the setup lambda that Scene passes to LevelScene, then runs two frames. It then moves the girl
 * with At, Stay and UseAt and asserts on component fields, counts of live clones and camera
 * tracking. Static builders create each piece as a sprite-and-audio object and wire it by named
 * field values, with W pairing a component with its type name. The level field holds the current
 * scene, so girl and follow always read from it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static LevelScene;
using static Xunit.Assert;
using static UnityEngine.EngineHost;

/// <summary>The puzzles of levels 106 to 110 (J28..J32).</summary>
public class PuzzleTests : EngineTest
{
	/// <summary>
	/// Set by Scene; girl and follow read through it, so they are valid only after Scene has run.
	/// </summary>
	LevelScene level;
	GameObject girl => level.player1;
	CameraFollow follow => level.camera.GetComponent<CameraFollow>();

	/// <summary>
	/// Builds the named level with the extra setup, then runs two frames before the test acts.
	/// </summary>
	void Scene(string name, Action<LevelScene> extra)
	{
		level = new LevelScene(extra, name);
		Frames(2);
	}

	/// <summary>An object with a sprite and a silent sound.</summary>
	static GameObject Obj(string name, float x, float y = 0)
	{
		// The clip is created with length argument 100 and playOnAwake is off, so a later
		// isPlaying check shows that the object's own code started it.
		GameObject go = Make(name, typeof(SpriteRenderer), typeof(AudioSource));
		go.transform.position = new Vector3(x, y, 0);
		go.audio.clip = AudioClip.Create(name, 100);
		go.audio.playOnAwake = false;
		return go;
	}

	/// <summary>
	/// A BossHealth with a panel object and a UI Image bar, tied to the boss under its type name
	/// through W; the Pilot and Beast fights use it.
	/// </summary>
	static BossHealth Boss(Component boss) => Put<BossHealth>(0, ("healthPanel", Make("BossPanel")), ("bar", Make("Bar").AddComponent<UnityEngine.UI.Image>()), W(boss));

	/// <summary>
	/// Creates an Obj named after T at x and adds T with the given field values, so every piece
	/// built this way also has a SpriteRenderer and an AudioSource.
	/// </summary>
	static T Put<T>(float x = 0, params (string, object)[] f) where T : Component => Add<T>(Obj(typeof(T).Name, x), f);

	/// <summary>
	/// A Stand at x whose use object is use, or the stand itself when use is null; a non-null
	/// answer turns on key pad mode with that answer.
	/// </summary>
	static Stand StandAt(float x, Component use, string answer = null)
	{
		Stand s = Put<Stand>(x, ("Colors", new Sprite[0]), ("keyPadMode", answer != null));
		s.useObject = (use ?? s).gameObject;
		s.keyPadAnswer = answer;
		return s;
	}

	/// <summary>
	/// A Cutout with no ObjectsOn and its own Animator, whose use object is use's game object.
	/// </summary>
	static Cutout CutoutAt(float x, Component use)
	{
		Cutout c = Put<Cutout>(x, ("ObjectsOn", new GameObject[0]));
		c.gameObject.AddComponent<Animator>();
		c.useObject = use.gameObject;
		return c;
	}

	/// <summary>
	/// A child at the parent's origin, with the given component types added in order.
	/// </summary>
	static GameObject Kid(GameObject parent, string name, params Type[] types)
	{
		GameObject go = Child(parent, name, Vector3.zero);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// A 40-by-1 box collider on the Ground layer at (x, y).
	/// </summary>
	static void Ground(float x, float y)
	{
		GameObject g = Obj("Ground", x, y);
		g.layer = LayerMask.NameToLayer("Ground");
		g.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
	}

	/// <summary>
	/// Pairs a component with its runtime type name for field lists keyed by type, e.g. W(lift)
	/// gives ("Lift", lift).
	/// </summary>
	static (string, object) W(Component c) => (c.GetType().Name, c);
	static SpriteRenderer Sr(Component c) => c.GetComponent<SpriteRenderer>();
	/// <summary>
	/// n sprites named "0" to "n-1", so the name of a shown sprite tells which index is on display;
	/// J30 and J32 read digits this way.
	/// </summary>
	static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => Sprite.Create("" + i)).ToArray();
	/// <summary>
	/// Counts the Transforms found whose name matches exactly, so clones must be looked up by their
	/// "(Clone)" name.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	static void Touch(GameObject go, GameObject who, string msg = "OnTriggerEnter2D") { go.SendMessage(msg, who.GetComponent<Collider2D>()); }
	/// <summary>
	/// At moves the girl without waiting; Stay then runs two frames; UseAt runs one frame and then
	/// taps E at the new spot.
	/// </summary>
	void At(float x, float y = 0) { girl.transform.position = new Vector3(x, y, 0); }
	void Stay(float x, float y = 0) { At(x, y); Frames(2); }
	void UseAt(float x, float y = 0) { At(x, y); Frame(); Tap(KeyCode.E); }

	[Fact]
	public void J28_Level106Puzzles()
	{
		GameObject pool = null, drum = null, push0 = null;
		AudioSource speaker = null;
		Level106LightSwitch sw = null;
		CameraAction action = null;
		Lift lift = null;
		Scene("Level106", l =>
		{
			// The pool at (5,-17) drives five fountains, each with a particle system and an
			// inactive Push child set as FountainController1..5 by name; push0 keeps the first
			// Push.
			pool = Obj("Pool", 5, -17);
			var f = pool.AddComponent<Level106Fountains>();
			for (int i = 0; i < 5; i++)
			{
				GameObject go = Obj("F", i, -17), push = Kid(go, "Push");
				push.SetActive(false);
				SetField(f, "FountainController" + (i + 1), Add<FountainController>(go, ("FountainParticle", go.AddComponent<ParticleSystem>()), ("FountainScript", push)));
				push0 ??= push;
				go.AddComponent<Sound2D>();
			}
			// speaker is the AudioSource of the Level106Speaker at x=70.
			speaker = Put<Level106Speaker>(70).audio;
			// The drum light uses the speaker's sprite as its back light and seven colours of each
			// kind, plus a cutout at x=60 whose use object is the speaker.
			var light = Put<Level106DrumLight>(50, ("lightBack", Sr(speaker)), ("colors", new Color[7]), ("colorsBack", new Color[7]), W(CutoutAt(60, speaker)));
			drum = Obj("Drum", 50);
			Add<JumpOn>(drum, ("anim", drum.AddComponent<Animator>()), W(light));
			sw = Put<Level106LightSwitch>(30, ("colors", new Color[8]));
			// Sound2D and TvFlashing start disabled, so TvFlashing being enabled later shows that
			// the switch acted.
			sw.gameObject.AddComponent<Sound2D>().enabled = sw.gameObject.AddComponent<TvFlashing>().enabled = false;
			StandAt(30, sw);
			action = Put<CameraAction>();
			Level106Controller first = null;
			// Digit stands at x=100, 110 and 130 add "0", "1" and "3"; the first controller
			// created becomes level106Controller of all three, itself included.
			foreach (int d in new[] { 0, 1, 3 })
			{
				Stand s = StandAt(100 + 10 * d, null);
				var c = Add<Level106Controller>(s.gameObject, ("add", "" + d), ("tvLight", Sr(s)), ("CameraAction", action));
				SetField(c, "level106Controller", first ??= c);
			}
			(lift = Put<Lift>(160)).maxDistance = 5;
			StandAt(150, lift, "513");
		});

		// The tune waits for the girl at the pool.
		At(15, -16);
		// Two seconds at x=15 leave the pool silent; 1.3 s at x=5 start its sound and the first
		// Push.
		Run(2);
		False(pool.audio.isPlaying);
		At(5, -16);
		Run(1.3f);
		True(pool.audio.isPlaying && push0.activeSelf);

		// The drum light; the speaker works on colour 3 only.
		for (int i = 0; i < 5; i++) { Touch(drum, girl); Touch(drum, girl, "OnTriggerExit2D"); }
		foreach (bool on in new[] { false, true })
		{
			UseAt(60);
			Equal(on, speaker.isPlaying);
			Run(1);
			Touch(drum, girl);
		}

		// The light switch.
		UseAt(30);
		True(sw.GetComponent<TvFlashing>().enabled);

		// Digits: 0013 only at the last 3.
		foreach (int d in new[] { 1, 0, 3, 3, 0, 0, 1 }) UseAt(100 + 10 * d);
		Null(follow.trackingObject);
		UseAt(130);
		Same(action.transform, follow.trackingObject);

		// Codes 514, 513.
		UseAt(150);
		foreach (string code in new[] { "514", "513" })
		{
			// Alpha0 plus the digit value gives each key, e.g. '5' gives Alpha5; only "513" shows
			// ACCESS GRANTED, and 1.1 s passes between codes.
			foreach (char c in code) Tap(KeyCode.Alpha0 + (c - '0'));
			Tap(KeyCode.Return);
			Equal(code == "513", level.uiKeyPadText.text == "ACCESS GRANTED");
			Run(1.1f);
		}
		True(lift.liftMoving);
		Empty(errors);
	}

	[Fact]
	public void J29_Level107Puzzles()
	{
		GameObject hologram = null, helm = null, fight = null;
		Stand stand = null;
		Lift anchor = null;
		Pilot pilot = null;
		LiftHorizontal boat = null;
		Scene("Level107", l =>
		{
			// The floor at x=20 is tied to a projector whose hologram object is checked below.
			Put<Level107Floor>(20, W(Put<Level107Projector>(0, ("hologram", hologram = Make("Hologram")))));
			// The stand at 40 has a Front child, and its use object is the helm's Light, parented
			// to the stand.
			Kid((stand = StandAt(40, null)).gameObject, "Front");
			(stand.useObject = helm = Obj("Light", 0)).transform.parent = stand.transform;
			(anchor = Put<Lift>(50)).maxDistance = 5;
			// The helm works the anchor lift at x=50, and its "green" sprite marks the solved
			// state.
			Add<Level107Helm>(helm, ("anchor", anchor), ("green", Sprite.Create("green")));
			CutoutAt(60, Put<Level107Compass>()).useObject.AddComponent<Animator>();

			// The boat's LiftHorizontal sits on a Lift child at speed 10 with minDistance -30; the
			// Rider child carries the LiftHorizontalCollider that the finish check touches.
			GameObject b = Obj("Boat", 0);
			b.AddComponent<Animator>();
			Transform col = Kid(b, "Collider").transform;
			(boat = Add<LiftHorizontal>(Kid(b, "Lift", typeof(AudioSource)), ("Collider", col), ("Speed", 10f))).minDistance = -30;
			Add<LiftHorizontalCollider>(Kid(b, "Rider"), W(boat));
			var motorboat = Add<Level107Motorboat>(b, ("boatBase", b.transform), ("boatCollider", col), W(Put<BackgroundFan>()),
				("lightObject", Sr(b.transform)), ("LightSprite", new Sprite[3]));
			Ground(0, -1);

			// The pilot ship starts at (-6,-10) with a Heal particle child; PirateController ties
			// the hidden door, the pilot, his BossHealth, the shield and the motorboat into the
			// fight.
			GameObject ship = Obj("Pilot", -6, -10), heal = Kid(ship, "Heal"), shield = Make("Shield");
			ship.AddComponent<Rigidbody2D>();
			ship.AddComponent<Animator>();
			pilot = Add<Pilot>(ship, ("head", Sr(ship.transform)), ("lightOn", Make("Light")), ("heal", heal.AddComponent<ParticleSystem>()));
			Door door = Put<Door>();
			door.gameObject.SetActive(false);
			fight = Add<PirateController>(Make("Fight"), W(door), W(pilot), W(Boss(pilot)), ("shield", shield), ("shieldPrefab", shield),
				W(motorboat)).gameObject;
		});

		// The floor plate.
		foreach (float x in new[] { 20.1f, 22 })
		{
			// At x=20.1 the girl stands on the floor plate and the hologram shows; at x=22 it is
			// off.
			Stay(x, 0.5f);
			Equal(x < 21, hologram.activeSelf);
		}

		// Helm stops 1-9-0 fail; 1-2-0 hand the stand to the anchor.
		UseAt(40);
		// Each stop waits for the helm's private rotation mod 360 to equal it and taps E unless
		// the stop is 0; 360 uses the stand again instead, splitting the list into 100,190,0 and
		// 100,280,0.
		foreach (int stop in new[] { 100, 190, 0, 360, 100, 280, 0 })
		{
			NotEqual("green", Sr(helm.transform).sprite?.name);
			if (stop == 360) { UseAt(40); continue; }
			while (GetField<int>(helm.GetComponent<Level107Helm>(), "rotation") % 360 != stop) Frame();
			if (stop > 0) Tap(KeyCode.E);
			Frames(3);
		}
		// Three more frames show the green sprite, and using the stand again starts the anchor.
		Frames(3);
		Equal("green", Sr(helm.transform).sprite.name);
		UseAt(40);
		True(anchor.liftMoving);

		// The compass.
		UseAt(60);
		True(Object.FindObjectOfType<Level107Compass>().audio.isPlaying);

		// The fight: the ghost can't start it; hits (Rocket's job).
		Run(1);
		// A touch from the ghost leaves the pilot hidden; a touch from the girl at x=5 shows him.
		Touch(fight, level.player2);
		False(pilot.gameObject.activeSelf);
		At(5);
		Touch(fight, girl);
		True(pilot.gameObject.activeSelf);
		// After 3.1 s the boss panel is open; one Hurt leaves the bar fill between 0.01 and 0.99,
		// and ten more kill the pilot within 2.1 s.
		Run(3.1f);
		// The boss panel opens, and its bar follows the pilot's hit points.
		BossHealth boss = Object.FindObjectOfType<BossHealth>();
		True(boss.opened);
		pilot.Hurt();
		Frame();
		InRange(GetField<UnityEngine.UI.Image>(boss, "bar").fillAmount, 0.01f, 0.99f);
		for (int i = 0; i < 10; i++) pilot.Hurt();
		Run(2.1f);
		True(pilot.dead);

		// The boat leaves with the girl on it, to the finish.
		Run(3);
		// The boat waits until the girl stands at x=-2, moves 3.2 s later, and at x=-16 the camera
		// stops following.
		False(boat.liftMoving);
		At(-2);
		Run(3.2f);
		True(boat.liftMoving);
		Stay(-16);
		False(follow.enabled);
		// At the finish the lift carries no one, the ghost included.
		True(boat.liftMoving);
		// OnTriggerStay2D from the ghost on the rider leaves its velocity at zero.
		Touch(Object.FindObjectOfType<LiftHorizontalCollider>().gameObject, level.player2, "OnTriggerStay2D");
		Equal(Vector2.zero, level.player2.rigidbody2D.velocity);
		Empty(errors);
	}

	[Fact]
	public void J30_Level108Puzzles()
	{
		GameObject boat = null, wall = null, table = null;
		var tvs = new Tv[3];
		Level108VintageSwitch vintage = null;
		BombDrop bombs = null;
		Scene("Level108", l =>
		{
			(boat = Obj("Boat", -30, -30)).AddComponent<Animator>();
			// The boat at (-30,-30) serves as both the lift's collider and the motorboat's base.
			Add<LiftHorizontal>(boat, ("Collider", boat.transform));
			Add<Level108Motorboat>(boat, ("boatBase", boat.transform), ("boatCollider", boat.transform), W(Put<BackgroundFan>()));

			// Three TVs show sprites "0" to "9" through a Number child.
			for (int i = 0; i < 3; i++) Kid((tvs[i] = Put<Tv>(0, ("Sprites", Sprites(10)))).gameObject, "Number", typeof(SpriteRenderer));
			(wall = Make("Old")).SetActive(false);
			// The controller gets a lift, a CameraAction, the three TVs, the new barricade, the
			// old one (hidden at start) and the explosion prefabs.
			var c = Put<Level108Controller>(0, W(Put<Lift>()), W(Put<CameraAction>()), ("tv1", tvs[0]), ("tv2", tvs[1]), ("tv3", tvs[2]),
				("Numbers", new SpriteRenderer[0]), ("barricadeNew", Make("New")), ("barricadeOld", wall), ("bombExplosion", Prefab("Boom")), ("bombCircle", Prefab("Ring")), ("BoomPos", new Vector3[4]));
			// Four detonator lights become light1..4, and the first three also numberSprite1..3;
			// stand i sits at 10+10i, and only stand 1 adds 1 to each TV.
			for (int i = 1; i <= 4; i++)
			{
				var light = Put<Level108DetonatorLight>();
				SetField(c, "light" + i, light);
				if (i < 4) SetField(c, "numberSprite" + i, Sr(light));
				int add = i == 1 ? 1 : 0;
				StandAt(10 + 10 * i, Put<Level108StandTv>(0, ("add1", add), ("add2", add), ("add3", add), ("tv1", tvs[0]), ("tv2", tvs[1]), ("tv3", tvs[2]),
					("detLight", light), ("level108Controller", c)));
			}
			// A cutout at 10 and a stand at 60 both use the controller.
			CutoutAt(10, c);
			StandAt(60, c);

			GameObject lines = Make("Lines", typeof(Renderer)), box = Make("BombBoxDrop");
			// Both vintage lines are the same Renderer object; the drop at 90 spawns copies of a
			// prefab made from box.
			CutoutAt(80, vintage = Put<Level108VintageSwitch>(0, ("Line1", lines), ("Line2", lines)));
			CutoutAt(90, Put<Level108VintageDrop>(0, W(vintage), ("bombBoxDrop", Prefab(box)),
				W(Make("Background", typeof(Animator)).AddComponent<Level108Background>())));
			box.tag = "Trigger";
			// The wood table takes bombs through the girl's own BombDrop and shows sprites "0" to
			// "3".
			bombs = l.player1.GetComponent<BombDrop>();
			table = Obj("Table", 120);
			Add<Level108WoodFinish>(table, W(bombs), ("tableAnim", table.AddComponent<Animator>()), ("screen", Sr(table.transform)), ("Sprites", Sprites(4)),
				("bombExplosion", Prefab("Boom")), ("bombCircle", Prefab("Ring")));
		});

		// The boat ride stops.
		Run(9);
		// Nine seconds of riding end in the boat's "RunOff" trigger.
		True(boat.GetComponentInChildren<Animator>().IsTriggered("RunOff"));

		// Show mode locks the TVs; 5-5-5 runs the CameraAction.
		UseAt(10);
		// After the cutout at 10, a use at 20 leaves TV 0 at 0; after a second and the cutout
		// again, five uses at 20 set a camera tracking target.
		UseAt(20);
		Equal(0, tvs[0].number);
		Run(1);
		UseAt(10);
		for (int i = 0; i < 5; i++) UseAt(20);
		NotNull(follow.trackingObject);

		// Detonator: four lights swap the barricade.
		for (int i = 0; i < 4; i++)
		{
			// Each round lights the next stand's light and then uses the stand at 60; the old
			// barricade shows only after the fourth round.
			UseAt(20 + 10 * i);
			UseAt(60);
			Run(1.2f);
			Equal(i == 3, wall.activeSelf);
		}

		// The vintage switch and drop.
		for (int n = 3; n >= 0; n -= 3)
		{
			// With 3 bombs the switch at 80 turns red, with 0 it does not; the drop at 90 then
			// turns it red and leaves three BombBoxDrop clones.
			bombs.bombCount = n;
			UseAt(80);
			Run(1);
			Equal(n > 0, vintage.red);
		}
		UseAt(90);
		Run(1);
		True(vintage.red);
		Equal(3, Count("BombBoxDrop(Clone)"));

		// The wood table takes a bomb.
		GameObject bomb = Make("Bomb", typeof(CircleCollider2D));
		// A bomb-tagged object touching the table is destroyed, shows sprite "1" and turns off
		// bombs.allow; 3.1 s later bombs are allowed again, and seven Boom clones have appeared in
		// the test.
		bomb.tag = "Bomb";
		Touch(table, bomb);
		Frame();
		Equal("1", Sr(table.transform).sprite.name);
		True(bomb == null && !bombs.allow);
		Run(3.1f);
		True(bombs.allow);
		Equal(7, Count("Boom(Clone)"));
		Empty(errors);
	}

	[Fact]
	public void J31_Level109Puzzles()
	{
		var slots = new Level109Cylinder[3];
		var dice = new GameObject[3];
		var cards = new Level109Card[4];
		Level109Power power = null;
		CameraAction big = null;
		LiftHorizontal platform = null;
		// Three cylinder materials and two textures; every cylinder gets the same texture pair,
		// and tx[0] is the one the cards start with.
		Material[] cylinders = { new Material(), new Material(), new Material() };
		Texture[] tx = { new Texture(), new Texture() };
		Scene("Level109", l =>
		{
			// Slots are built from last to first so that each can point to the next slot's object;
			// only slot 0 is first, and slot 2 has no next slot.
			for (int i = 2; i >= 0; i--) slots[i] = Put<Level109Cylinder>(0, ("first", i == 0), ("slot", i < 2 ? slots[i + 1].gameObject : null));
			for (int i = 0; i < 3; i++) (dice[i] = Make("Dice", typeof(Rigidbody2D))).SetActive(false);
			Stand s = StandAt(20, null);
			var slotStand = Add<Level109Stand>(s.gameObject, ("slot1", slots[0]), ("slot2", slots[1]), ("slot3", slots[2]), ("green", Sr(s)), ("greenSprites", new Sprite[5]));
			Lift lift = Put<Lift>();
			GameObject[] none = new GameObject[0];
			// The rocket machine at x=44 reads the slot objects, fires Rocket copies and holds the
			// three inactive dice.
			var rockets = Put<Level109Rockets>(44, ("slots", slots.Select(c => c.gameObject).ToArray()), ("DiceTrs", dice.Select(d => d.transform).ToArray()),
				("rocket", Prefab("Rocket", typeof(Rigidbody2D)).rigidbody2D), W(Put<CameraAction>()), W(slotStand), ("Symbols", none),
				("Cylinders", cylinders), W(lift), ("CylinderTexture1", tx), ("CylinderTexture2", tx), ("CylinderTexture3", tx));

			// Four cards, each a Face SpriteRenderer under a Card parent with two sprites, run by
			// a controller used from the cutout at x=30.
			for (int i = 0; i < 4; i++) cards[i] = Add<Level109Card>(Kid(Make("Card"), "Face", typeof(SpriteRenderer)), ("Sprites", Sprites(2)));
			CutoutAt(30, Put<Level109CardController>(0, ("Cards", cards)));

			var w = new Level109Wheel[3];
			// Three small wheels, used from stands at 40, 50 and 60, feed the big wheel, whose
			// answers are 36 and 72.
			for (int i = 0; i < 3; i++) StandAt(40 + 10 * i, w[i] = Put<Level109Wheel>());
			GameObject wheel = Obj("Big", 0), cut = Make("Cut"), bar = Obj("Power", 80), pf = Obj("Platform", 0, -40);
			wheel.AddComponent<Sound2D>();
			var bw = Add<Level109WheelBig>(Kid(wheel, "Wheel"), ("answer1", 36f), ("answer2", 72f), ("Level109Wheel1", w[0]), ("Level109Wheel2", w[1]), ("Level109Wheel3", w[2]),
				("CameraAction", big = Put<CameraAction>()), ("Symbols", none));
			// The cutscene object holds the dice, the big wheel, the rockets and a camera tied to
			// the lift; the power bar at x=80 uses it.
			Add<Level109CameraAction>(cut, ("Dice", dice), W(bw), W(rockets), W(Put<Level109Camera>(0, W(lift))));
			(power = Add<Level109Power>(bar, ("useObject", cut))).white = Kid(bar, "White").transform;
			StandAt(80, power);
			(platform = Add<LiftHorizontal>(pf, ("Collider", pf.transform))).minDistance = -30;
			// The finish moves the platform at (0,-40); ground lies at (10,-33).
			Put<Level109Finish>(0, ("platform", pf.transform));
			Ground(10, -33);
		});

		// The cards on the cylinders start black and white.
		Same(tx[0], cylinders[2].mainTexture);

		// Rockets by the stops; the fifth spin shows the dice and locks.
		int fired = 0;
		// Each of six spins uses the slot stand at x=20; only the first five start slot 0
		// rotating.
		for (int spin = 0; spin < 6; spin++)
		{
			UseAt(20);
			Equal(spin < 5, slots[0].rotate);
			while (slots.Any(c => c.rotate)) Frame();
			// Rockets per cylinder come from the table at index -iRotation/36, e.g. -108 gives
			// index 3 and one rocket, and -180 gives index 5 and three; 7 s later the Rocket
			// clones must match the running total.
			fired += slots.Sum(c => new[] { 0, 0, 0, 1, 2, 3, 0, 0, 1, 2, 3 }[(int)-c.iRotation / 36]);
			Run(7);
			Equal(fired, Count("Rocket(Clone)"));
		}
		// After the spins, the third die is active.
		True(dice[2].activeSelf);

		// The cards.
		UseAt(30);
		// One use of the card cutout turns card 3 face up while card 2 stays down.
		True(cards[3].front && !cards[2].front);

		// Slow presses are refilled; quick ones run the cutscene.
		for (int i = 0; i < 10; i++) { UseAt(80); Run(0.5f); }
		// Ten presses 0.5 s apart leave the power not done; up to 40 presses in a row finish it,
		// which blocks horizontal input for a cutscene that frees it 9.5 s later.
		False(power.done);
		for (int i = 0; i < 40 && !power.done; i++) UseAt(80);
		var pc = girl.GetComponent<PlayerControl>();
		True(pc.blockHorizontalInputs);
		Run(9.5f);
		False(pc.blockHorizontalInputs);

		// Dials 36-36-0 fail; 36-72-0 run the big wheel's CameraAction.
		foreach (float x in new[] { 40f, 50f, 50f }) { Null(follow.trackingObject); UseAt(x); Run(1); }
		// Uses at 40, 50 and 50 turn the dials, with no camera target before each; after the last,
		// the camera tracks the big wheel's CameraAction.
		Same(big.transform, follow.trackingObject);

		// The finish platform.
		Stay(5, -32);
		// At x=5 the platform starts moving; at x=16 the girl becomes its child.
		True(platform.liftMoving);
		Stay(16, -32);
		Same(platform.transform, girl.transform.parent);
		Empty(errors);
	}

	/// <summary>Level 110's finish and the helper's 3 s countdown.</summary>
	static HelperCountdown Finale(out Level110Finish finish)
	{
		// One inactive firework with a 1 s delay; the finish at x=50 owns a table lift at 60 with
		// maxDistance 5, a teleport and the fireworks.
		GameObject fw = Make("Firework");
		fw.SetActive(false);
		finish = Put<Level110Finish>(50, ("table", Put<Lift>(60, ("maxDistance", 5f))), W(Put<Teleport>()),
			W(Put<Level110Fireworks>(0, ("Fireworks", new[] { fw }), ("Delays", new[] { 1f }))));
		// A 3 s countdown with digit sprites "0" to "3", shown on its own SpriteRenderer through
		// the private display field and tied to the finish.
		var c = Put<HelperCountdown>(40, ("seconds", 3), ("Numbers", Sprites(4)), W(finish));
		SetField(c, "display", Sr(c));
		return c;
	}

	[Fact]
	public void J32_Level110Puzzles()
	{
		Level110Comp comp = null;
		Beast beast = null;
		LiftHorizontal p1 = null;
		Helper helper = null;
		HelperCountdown countdown = null;
		GameObject leaf = null;
		Scene("Level110", l =>
		{
			// The beast starts hidden at (5,10) with 3 HP; its vertical gun fires Rocket copies
			// from the gun's own transform.
			GameObject b = Obj("Beast", 5, 10), c = Obj("Comp", 0), schema = Make("Schema");
			b.AddComponent<Rigidbody2D>();
			var gun = Put<BeastGunVertical>(5, ("beast", b), ("beastAnim", b.AddComponent<Animator>()), ("rocket", Prefab("Rocket", typeof(Rigidbody2D), typeof(Rocket)).rigidbody2D));
			SetField(gun, "point", gun.transform);
			(beast = Add<Beast>(b, ("head", Sr(gun)), W(gun), ("HP", 3))).gameObject.SetActive(false);

			c.AddComponent<Animator>();
			schema.SetActive(false);
			// Platform 1 moves up to 10 and uses its own transform as its collider.
			p1 = Put<LiftHorizontal>(0, ("maxDistance", 10f));
			SetField(p1, "Collider", p1.transform);
			var fans = new[] { Put<BackgroundFan>(), Put<BackgroundFan>() };
			Sprite[] sp = Sprites(7);
			SpriteRenderer r = Sr(c.transform);
			// The console gets its screens, sprite sets, schema and platform; all three buttons
			// share one renderer, and its CameraAction uses the console.
			comp = Add<Level110Comp>(c, ("Screen0", Sr(Put<TvFlashing>())), ("Screen1", Sr(fans[0])), ("Screen2", Sr(fans[1])), ("Schema", schema), ("Middle", sp), ("Left", sp),
				("Right", sp), ("Icons", fans), ("Balls", new SpriteRenderer[0]), ("Buttons", new[] { r, r, r }), ("ButtonsSprites", sp),
				W(Put<CameraAction>(0, ("useObject", c))), ("Platform1", p1), ("checkpoint", Make("C").AddComponent<BoxCollider2D>()));
			// The beast controller is set after Level110Comp exists, because it takes both the
			// beast and the console.
			SetField(comp, "BeastController", Put<BeastController>(0, W(beast), W(comp), W(Boss(beast))));

			// countdown and finish come from Finale; the stand at x=50 uses the finish, and the
			// leaf links the hidden helper with the countdown.
			countdown = Finale(out Level110Finish finish);
			StandAt(50, finish);
			(helper = Put<Helper>()).gameObject.SetActive(false);
			Add<Level110Leaf>(leaf = Make("Leaf"), W(helper), W(countdown));
		});

		// The console boots and the boss comes; a second press does nothing.
		UseAt(2, -1);
		Run(4.7f);
		True(beast.gameObject.activeSelf);
		UseAt(2, -1);
		Run(4);
		False(comp.schema);

		// Hits (Rocket's job) kill the boss; then the schema.
		for (int i = 0; i < 3; i++) beast.Hurt();
		Run(5);
		UseAt(2, -1);
		Run(3.7f);
		True(comp.schema);

		// Entry 2 moves nothing; entry 0 moves platform 1.
		foreach (float x in new[] { -1.5f, -1.5f, 2, -3, -3, 2 }) { False(p1.liftMoving); UseAt(x, -1); Run(0.2f); }
		True(p1.liftMoving);

		// The girl, not the ghost, brings the helper; the finish stops its countdown.
		Touch(leaf, level.player2);
		// The ghost's touch leaves the helper out of the scene; the girl's touch brings it in.
		False(helper.inScene);
		Touch(leaf, girl);
		True(helper.inScene);
		// 8.3 s after the helper arrives the display reads "3"; using the finish then stops the
		// countdown, blocks input, keeps the single firework and starts the table lift.
		Run(8.3f);
		Equal("3", Sr(countdown).sprite.name);
		UseAt(50);
		Run(2);
		True(countdown.stopCountdown && !countdown.finishCountdown && BlockInputs.blockInputs);
		Equal(1, Count("Firework"));
		True(Object.FindObjectOfType<Lift>().liftMoving);
		// The dead boss's gun fires no more.
		Equal(0, Count("Rocket(Clone)"));
		Empty(errors);
	}

	[Fact]
	public void HelperCountdownRunOutLetsTheHelperFinish()
	{
		// Left alone for 3.1 s, the countdown finishes with input still free; two seconds later
		// finishAfterHelp is set and input is blocked, while stopCountdown stays false.
		HelperCountdown c = null;
		Scene("Level110", l => c = Finale(out _));
		c.StartCountdown();
		Run(3.1f);
		True(c.finishCountdown && !BlockInputs.blockInputs);
		Run(2);
		True(c.finishAfterHelp && BlockInputs.blockInputs && !c.stopCountdown);
		Empty(errors);
	}
}
