using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelScene;
using static UnityEngine.EngineHost;

/// <summary>The puzzles of levels 106 to 110, played through each level's own scripts.</summary>
public class PuzzleTests : EngineTest
{
	LevelScene level;
	GameObject girl { get { return level.player1; } }
	CameraFollow follow { get { return level.camera.GetComponent<CameraFollow>(); } }

	/// <summary>The level's scene with its own objects, the camera following and Panel.finish set.</summary>
	void Scene(string name, Action<LevelScene> extra)
	{
		level = new LevelScene(l => { l.camera.AddComponent<CameraFollow>(); l.panel.finish = Make("Finish", typeof(Finish)); extra(l); }, name);
		Frames(2);
	}

	/// <summary>An object at (x, y) with a sprite and a sound of <c>len</c> seconds, not played on wake.</summary>
	static GameObject Obj(string name, float x, float y = 0, float len = 5)
	{
		GameObject go = Make(name, typeof(SpriteRenderer), typeof(AudioSource));
		go.transform.position = new Vector3(x, y, 0);
		go.audio.clip = AudioClip.Create(name, len);
		go.audio.playOnAwake = false;
		return go;
	}

	static Stand StandAt(float x, GameObject use, string answer = null)
	{
		Stand s = Add<Stand>(Obj("Stand", x), ("Colors", new Sprite[0]), ("keyPadMode", answer != null));
		s.useObject = use ?? s.gameObject;
		s.keyPadAnswer = answer;
		return s;
	}

	static Cutout CutoutAt(float x, GameObject use)
	{
		GameObject go = Obj("Cutout", x);
		go.AddComponent<Animator>();
		Cutout c = Add<Cutout>(go, ("ObjectsOn", new GameObject[0]));
		c.useObject = use;
		return c;
	}

	static void Ground(float x, float y)
	{
		GameObject g = Make("Ground", typeof(BoxCollider2D));
		g.layer = LayerMask.NameToLayer("Ground");
		g.GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
		g.transform.position = new Vector3(x, y, 0);
	}

	static GameObject Kid(GameObject parent, string name, params Type[] types)
	{
		GameObject go = Child(parent, name, Vector3.zero);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static Sprite[] Sprites(int n) { return Enumerable.Range(0, n).Select(i => Sprite.Create("" + i)).ToArray(); }
	static Color[] Colors(int n) { return Enumerable.Range(0, n).Select(i => new Color(i / 10f, 0, 0)).ToArray(); }
	static int Count(string name) { return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }
	static void Touch(GameObject go, GameObject who, string msg = "OnTriggerEnter2D") { go.SendMessage(msg, who.GetComponent<Collider2D>()); }

	void At(float x, float y = 0) { girl.transform.position = new Vector3(x, y, 0); }

	/// <summary>Puts the girl at (x, y) and presses Use there.</summary>
	void UseAt(float x, float y = 0)
	{
		At(x, y);
		Frame();
		Tap(KeyCode.E);
	}

	[Fact]
	public void J28_Level106FountainsDrumLightSwitchAndCodes()
	{
		GameObject pool = null, speaker = null, drum = null, action = null, sw = null;
		Lift lift = null;
		var fc = new FountainController[5];
		Scene("Level106", l =>
		{
			pool = Obj("Pool", 5, -17, 10);
			var f = pool.AddComponent<Level106Fountains>();
			for (int i = 0; i < 5; i++)
			{
				GameObject go = Obj("F", i, -17), push = Kid(go, "Push");
				push.SetActive(false);
				go.AddComponent<Sound2D>();
				SetField(f, "FountainController" + (i + 1), fc[i] = Add<FountainController>(go, ("FountainParticle", go.AddComponent<ParticleSystem>()), ("FountainScript", push)));
			}
			(speaker = Obj("Speaker", 70)).AddComponent<Level106Speaker>();
			var light = Add<Level106DrumLight>(Obj("Light", 50), ("lightBack", Obj("Back", 0).GetComponent<SpriteRenderer>()), ("colors", Colors(7)), ("colorsBack", Colors(7)), ("Cutout", CutoutAt(60, speaker)));
			drum = Obj("Drum", 50);
			Add<JumpOn>(drum, ("anim", drum.AddComponent<Animator>()), ("Level106DrumLight", light));
			sw = Obj("Switch", 30);
			sw.AddComponent<Sound2D>().enabled = sw.AddComponent<TvFlashing>().enabled = false;
			Add<Level106LightSwitch>(sw, ("colors", Colors(8)));
			StandAt(30, sw);
			action = Make("Action", typeof(CameraAction));
			Level106Controller first = null;
			foreach (int d in new[] { 0, 1, 3 })
			{
				Stand s = StandAt(100 + 10 * d, null);
				var c = Add<Level106Controller>(s.gameObject, ("add", "" + d), ("tvLight", s.GetComponent<SpriteRenderer>()), ("CameraAction", action.GetComponent<CameraAction>()));
				SetField(c, "level106Controller", first = first ?? c);
			}
			lift = Obj("Lift", 160).AddComponent<Lift>();
			lift.maxDistance = 5;
			StandAt(150, lift.gameObject, "513");
		});

		// The tune plays only once the girl reaches the pool, then the regular loop takes over.
		At(15, -16);
		Run(2);
		Assert.False(pool.audio.isPlaying);
		At(5, -16);
		Run(1.3f);
		Assert.True(pool.audio.isPlaying && fc[0].transform.Find("Push").gameObject.activeSelf);
		Run(10.5f);
		Assert.True(pool.GetComponent<Level106Fountains>().singingDone);
		Assert.False(fc[2].gameObject.activeSelf);

		// Each jump on the drum turns its light a colour on from 4; the cutout works the speaker on colour 3 only.
		for (int i = 0; i < 5; i++) { Touch(drum, girl); Touch(drum, girl, "OnTriggerExit2D"); }
		UseAt(60);
		Assert.False(speaker.audio.isPlaying);
		Run(1);
		Touch(drum, girl);
		UseAt(60);
		Assert.True(speaker.audio.isPlaying);
		Run(1);
		UseAt(60);
		Assert.False(speaker.audio.isPlaying);

		// The light switch turns the lamp to its next colour, flickering and humming.
		UseAt(30);
		Assert.Equal(0.1f, sw.GetComponent<SpriteRenderer>().color.r, 3);
		Assert.True(sw.GetComponent<TvFlashing>().enabled && sw.GetComponent<Sound2D>().enabled);

		// The digit buttons: 1-0-3-3-0-0-1 holds no 0013; the next 3 completes it and runs the CameraAction.
		foreach (int d in new[] { 1, 0, 3, 3, 0, 0, 1 }) UseAt(100 + 10 * d);
		Assert.Null(follow.trackingObject);
		UseAt(130);
		Assert.Same(action.transform, follow.trackingObject);

		// The keypad refuses 514 and works the lift on 513.
		UseAt(150);
		foreach (string code in new[] { "514", "513" })
		{
			foreach (char c in code) Tap(KeyCode.Alpha0 + (c - '0'));
			Tap(KeyCode.Return);
			Assert.Equal(code == "513", level.uiKeyPadText.text == "ACCESS GRANTED");
			Run(1.1f);
		}
		Assert.True(lift.liftMoving);
		Assert.Empty(errors);
	}

	[Fact]
	public void J29_Level107PlateHelmPirateAndMotorboat()
	{
		GameObject hologram = null, helm = null, boat = null, ship = null, fight = null;
		Lift anchor = null;
		Stand stand = null;
		Pilot pilot = null;
		LiftHorizontal boatLift = null;
		Scene("Level107", l =>
		{
			hologram = Make("Hologram");
			Add<Level107Floor>(Obj("Floor", 20), ("Level107Projector", Add<Level107Projector>(Make("Projector"), ("hologram", hologram))));

			stand = StandAt(40, null);
			Kid(stand.gameObject, "Front");
			helm = Kid(stand.gameObject, "Light");
			helm.AddComponent<SpriteRenderer>();
			helm.AddComponent<AudioSource>().clip = AudioClip.Create("helm", 100);
			(anchor = Obj("Anchor", 50).AddComponent<Lift>()).maxDistance = 5;
			Add<Level107Helm>(helm, ("anchor", anchor), ("green", Sprite.Create("green")));
			stand.useObject = helm;

			boat = Obj("Boat", 0, 0, 100);
			Kid(boat, "Anim").AddComponent<Animator>();
			boatLift = Add<LiftHorizontal>(Kid(boat, "Lift", typeof(AudioSource)), ("Collider", Kid(boat, "Collider").transform));
			boatLift.minDistance = -30;
			boatLift.Speed = 10;
			Add<LiftHorizontalCollider>(Kid(boat, "Rider"), ("LiftHorizontal", boatLift));
			var motorboat = Add<Level107Motorboat>(boat, ("boatBase", boat.transform), ("boatCollider", boat.transform.Find("Collider")), ("BackgroundFan", Make("Fan").AddComponent<BackgroundFan>()),
				("lightObject", boat.GetComponent<SpriteRenderer>()), ("LightSprite", Sprites(3)));
			Ground(0, -1);

			ship = Obj("Pilot", -6, -10);
			ship.AddComponent<Rigidbody2D>();
			GameObject heal = Kid(ship, "Heal");
			heal.AddComponent<Renderer>();
			Kid(ship, "Body").AddComponent<Animator>();
			pilot = Add<Pilot>(ship, ("head", ship.GetComponent<SpriteRenderer>()), ("lightOn", Make("Light")), ("heal", heal.AddComponent<ParticleSystem>()));
			GameObject door = Make("Door", typeof(Door)), shield = Make("Shield");
			door.SetActive(false);
			Add<PirateController>(fight = Make("Fight"), ("Door", door.GetComponent<Door>()), ("Pilot", pilot), ("BossHealth", Make("BossHealth").AddComponent<BossHealth>()),
				("shield", shield), ("shieldPrefab", shield), ("Level107Motorboat", motorboat));
		});

		// The plate shows the hologram only while someone stands on it.
		At(20.1f, 0.5f);
		Frames(2);
		Assert.True(hologram.activeSelf);
		At(22, 0.5f);
		Frames(2);
		Assert.False(hologram.activeSelf);

		// The helm: stops at 1, 9, 0 are wrong; 1, 2, 0 (0120) turn the light green and hand the stand to the anchor.
		UseAt(40);
		foreach (int stop in new[] { 100, 190, 0, 360, 100, 280, 0 })
		{
			Assert.NotEqual("green", helm.GetComponent<SpriteRenderer>().sprite?.name);
			if (stop == 360) { UseAt(40); continue; }
			while (GetField<int>(helm.GetComponent<Level107Helm>(), "rotation") % 360 != stop) Frame();
			if (stop > 0) Tap(KeyCode.E);
			Frames(3);
		}
		Frames(3);
		Assert.Equal("green", helm.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Same(anchor.gameObject, stand.useObject);
		UseAt(40);
		Assert.True(anchor.liftMoving);

		// The ghost does not start the fight; the girl does. Ten hits (the rockets' job) kill the pilot, and the boat is armed 2 s later.
		Run(1);
		Touch(fight, level.player2);
		Assert.False(ship.activeSelf);
		At(5);
		Touch(fight, girl);
		Assert.True(ship.activeSelf);
		Run(1);
		for (int i = 0; i < 10; i++) pilot.Hurt();
		Run(2.1f);
		Assert.True(pilot.dead);
		Assert.Equal(1, level.panel.GetComponent<ScorePanel>().scoreKills);
		Assert.Equal("2", boat.GetComponent<SpriteRenderer>().sprite.name);

		// The boat waits for the girl to stand on it, sets off 3 s later, and at the far left the level ends.
		Run(3);
		Assert.False(boatLift.liftMoving);
		At(-2);
		Run(3.2f);
		Assert.True(boatLift.liftMoving);
		At(-16);
		Frames(2);
		Assert.Equal(new Vector3(-19.6f, -21, 0), girl.transform.position);
		Assert.False(follow.enabled);
		Assert.Empty(errors);
	}

	[Fact]
	public void J30_Level108BoatTvsDetonatorVintageDropAndTable()
	{
		GameObject boat = null, newWall = null, oldWall = null, table = null;
		Tv[] tvs = new Tv[3];
		Level108VintageSwitch vintage = null;
		Scene("Level108", l =>
		{
			boat = Obj("Boat", -30, -30, 100);
			Kid(boat, "Anim").AddComponent<Animator>();
			Add<LiftHorizontal>(Kid(boat, "Lift", typeof(AudioSource)), ("Collider", Kid(boat, "Collider").transform));
			Add<Level108Motorboat>(boat, ("boatBase", boat.transform), ("boatCollider", boat.transform.Find("Collider")), ("BackgroundFan", Add<BackgroundFan>(Make("Fan"), ("speed", 30f))),
				("lightObject", boat.GetComponent<SpriteRenderer>()), ("LightSprite", Sprites(2)));

			for (int i = 0; i < 3; i++)
			{
				(tvs[i] = Make("Tv", typeof(Tv)).GetComponent<Tv>()).Sprites = Sprites(10);
				Kid(tvs[i].gameObject, "Number").AddComponent<SpriteRenderer>();
			}
			GameObject controller = Obj("Controller", 0);
			newWall = Make("New");
			(oldWall = Make("Old")).SetActive(false);
			var c = Add<Level108Controller>(controller, ("Lift", Obj("Lift", 0, 50).AddComponent<Lift>()), ("CameraAction", Make("Action", typeof(CameraAction)).GetComponent<CameraAction>()),
				("tv1", tvs[0]), ("tv2", tvs[1]), ("tv3", tvs[2]), ("Numbers", new SpriteRenderer[0]), ("barricadeNew", newWall), ("barricadeOld", oldWall),
				("bombExplosion", Prefab("Explosion")), ("bombCircle", Prefab("Circle")), ("BoomPos", new Vector3[4]));
			for (int i = 1; i <= 4; i++)
			{
				var light = Obj("Light", 0).AddComponent<Level108DetonatorLight>();
				SetField(c, "light" + i, light);
				if (i < 4) SetField(c, "numberSprite" + i, Obj("Number", 0).GetComponent<SpriteRenderer>());
				int add = i == 1 ? 1 : 0;
				StandAt(10 + 10 * i, Add<Level108StandTv>(Obj("StandTv", 0), ("add1", add), ("add2", add), ("add3", add), ("tv1", tvs[0]), ("tv2", tvs[1]), ("tv3", tvs[2]),
					("detLight", light), ("level108Controller", c)).gameObject);
			}
			CutoutAt(10, controller);
			StandAt(60, controller);

			GameObject lines = Make("Lines", typeof(Renderer)), box = Make("BombBoxDrop");
			CutoutAt(80, (vintage = Add<Level108VintageSwitch>(Obj("Switch", 80), ("Line1", lines), ("Line2", lines))).gameObject);
			box.tag = "Trigger";
			CutoutAt(90, Add<Level108VintageDrop>(Obj("Drop", 90), ("Level108VintageSwitch", vintage), ("bombBoxDrop", Prefab(box)),
				("Level108Background", Make("Background", typeof(Animator)).AddComponent<Level108Background>())).gameObject);

			table = Obj("Table", 120);
			Add<Level108WoodFinish>(table, ("BombDrop", l.player1.GetComponent<BombDrop>()), ("tableAnim", table.AddComponent<Animator>()),
				("screen", table.GetComponent<SpriteRenderer>()), ("Sprites", Sprites(4)), ("bombExplosion", Prefab("Explosion")), ("bombCircle", Prefab("Circle")));
		});

		// The boat ride: the engine stops after 7.5 s and the fan slows; the light blinks once the lift is at -14.2.
		Run(9);
		Assert.True(boat.GetComponentInChildren<Animator>().IsTriggered("RunOff"));
		Assert.InRange(UnityEngine.Object.FindObjectOfType<BackgroundFan>().speed, 0.5f, 29);
		Assert.False(boat.audio.isPlaying);
		boat.GetComponentInChildren<LiftHorizontal>().transform.localPosition = new Vector3(-14.2f, 0, 0);
		Frames(2);
		Assert.Equal("1", boat.GetComponent<SpriteRenderer>().sprite.name);

		// Show mode (the cutout) locks the TVs; outside it the first stand adds one to each, and 5-5-5 runs the CameraAction.
		UseAt(10);
		UseAt(20);
		Assert.Equal(0, tvs[0].number);
		Run(1);
		UseAt(10);
		for (int i = 0; i < 5; i++) UseAt(20);
		Assert.Equal(5, tvs[2].number);
		Assert.NotNull(follow.trackingObject);

		// Now each stand turns its detonator light: three of four do nothing, four swap the barricade after four blasts.
		for (int i = 0; i < 4; i++)
		{
			UseAt(20 + 10 * i);
			UseAt(60);
			Run(1.2f);
			Assert.Equal(i < 3, newWall.activeSelf);
		}
		Assert.True(oldWall.activeSelf);
		Assert.Equal(4, Count("Explosion(Clone)"));

		// The vintage switch snaps back to red while the girl holds three bombs; with none, the drop lays three bomb boxes and turns it red.
		UseAt(80);
		Run(0.5f);
		Assert.True(vintage.red);
		girl.GetComponent<BombDrop>().bombCount = 0;
		Run(1);
		UseAt(80);
		Run(1);
		Assert.False(vintage.red);
		UseAt(90);
		Run(1);
		Assert.True(vintage.red);
		Assert.Equal(3, Count("BombBoxDrop(Clone)"));

		// The wood table lowers under the girl and takes a bomb, not the ghost: its screen, three blasts, bomb laying paused 3 s.
		At(121, 1);
		GameObject bomb = Make("Bomb", typeof(CircleCollider2D));
		Touch(table, level.player2);
		Assert.Null(table.GetComponent<SpriteRenderer>().sprite);
		bomb.tag = "Bomb";
		Touch(table, bomb);
		Frame();
		Assert.False(table.GetComponent<Animator>().GetBool("Up"));
		Assert.Equal("1", table.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(bomb == null);
		Assert.False(girl.GetComponent<BombDrop>().allow);
		Run(3.1f);
		Assert.True(girl.GetComponent<BombDrop>().allow);
		Assert.Equal(7, Count("Explosion(Clone)"));
		Assert.Empty(errors);
	}

	[Fact]
	public void J31_Level109SlotsCardsPowerDialsAndFinish()
	{
		var slots = new Level109Cylinder[3];
		var dice = new GameObject[3];
		var cards = new Level109Card[4];
		Level109Stand slotStand = null;
		Level109Power power = null;
		GameObject symbol = null, bigAction = null;
		LiftHorizontal platform = null;
		Scene("Level109", l =>
		{
			(symbol = Make("Symbol")).SetActive(false);
			for (int i = 2; i >= 0; i--)
				slots[i] = Add<Level109Cylinder>(Obj("Cylinder", 0), ("first", i == 0), ("slot", i < 2 ? slots[i + 1].gameObject : null));
			for (int i = 0; i < 3; i++) (dice[i] = Make("Dice", typeof(Rigidbody2D))).SetActive(false);
			slotStand = Add<Level109Stand>(StandAt(20, null).gameObject, ("slot1", slots[0]), ("slot2", slots[1]), ("slot3", slots[2]), ("greenSprites", new Sprite[5]));
			SetField(slotStand, "green", slotStand.GetComponent<SpriteRenderer>());
			Lift lift = Obj("Lift", 0, 90).AddComponent<Lift>();
			var rockets = Add<Level109Rockets>(Obj("Rockets", 44), ("slots", slots.Select(c => c.gameObject).ToArray()), ("DiceTrs", dice.Select(d => d.transform).ToArray()),
				("rocket", Prefab("Rocket", typeof(Rigidbody2D)).GetComponent<Rigidbody2D>()), ("CameraAction", Make("SlotAction", typeof(CameraAction)).GetComponent<CameraAction>()),
				("Level109Stand", slotStand), ("Symbols", new[] { symbol }), ("Cylinders", new[] { new Material(), new Material(), new Material() }), ("Lift", lift),
				("CylinderTexture1", new Texture[2]), ("CylinderTexture2", new Texture[2]), ("CylinderTexture3", new Texture[2]));

			for (int i = 0; i < 4; i++)
				(cards[i] = Add<Level109Card>(Child(Make("Card"), "Face", Vector3.zero), ("Sprites", Sprites(2)))).gameObject.AddComponent<SpriteRenderer>();
			CutoutAt(30, Add<Level109CardController>(Make("Cards"), ("Cards", cards)).gameObject);

			var wheels = Enumerable.Range(0, 3).Select(i => Obj("Wheel", 0).AddComponent<Level109Wheel>()).ToArray();
			for (int i = 0; i < 3; i++) StandAt(40 + 10 * i, wheels[i].gameObject);
			bigAction = Make("BigAction", typeof(CameraAction));
			GameObject bigParent = Obj("BigWheel", 0), cutscene = Make("Cutscene"), bar = Obj("Power", 80), pf = Obj("Platform", 0, -40);
			bigParent.AddComponent<Sound2D>().enabled = false;
			var big = Add<Level109WheelBig>(Kid(bigParent, "Wheel"), ("answer1", 36f), ("answer2", 72f), ("Level109Wheel1", wheels[0]), ("Level109Wheel2", wheels[1]),
				("Level109Wheel3", wheels[2]), ("CameraAction", bigAction.GetComponent<CameraAction>()), ("Symbols", new GameObject[0]));
			Add<Level109CameraAction>(cutscene, ("Dice", dice), ("Level109WheelBig", big), ("Level109Rockets", rockets), ("Level109Camera", Add<Level109Camera>(Make("Cam"), ("Lift", lift))));
			(power = Add<Level109Power>(bar, ("useObject", cutscene))).white = Kid(bar, "White").transform;
			StandAt(80, bar);

			(platform = Add<LiftHorizontal>(pf, ("Collider", Kid(pf, "Collider").transform))).minDistance = -30;
			Add<Level109Finish>(Make("Finish109"), ("platform", pf.transform));
			Ground(10, -33);
		});

		// The slot machine: each spin fires as many rockets as its three stops are worth; the fifth shows the dice and locks it.
		int fired = 0;
		for (int spin = 0; spin < 6; spin++)
		{
			UseAt(20);
			Assert.Equal(spin < 5, slots[0].rotate);
			while (slots.Any(c => c.rotate)) Frame();
			fired += slots.Sum(c => new[] { 0, 0, 0, 1, 2, 3, 0, 0, 1, 2, 3 }[(int)-c.iRotation / 36]);
			Run(7);
			Assert.Equal(fired, Count("Rocket(Clone)"));
			Assert.Equal(spin >= 4, dice[2].activeSelf);
		}

		// The cards: the cutout turns card 2 face down and card 3 face up.
		UseAt(30);
		Assert.False(cards[2].front);
		Assert.True(cards[3].front);

		// The power bar: slow presses are undone by the refill; quick ones empty it and run the cutscene (big wheel, symbols).
		for (int i = 0; i < 10; i++) { UseAt(80); Run(0.5f); }
		Assert.False(power.done);
		for (int i = 0; i < 40 && !power.done; i++) UseAt(80);
		Assert.True(girl.GetComponent<PlayerControl>().blockHorizontalInputs);
		Run(9.5f);
		Assert.True(symbol.activeSelf);
		Assert.False(girl.GetComponent<PlayerControl>().blockHorizontalInputs);

		// The dials: 36-36-0 is wrong; 36-72-0 runs the big wheel's CameraAction.
		foreach (float x in new[] { 40f, 50f, 50f })
		{
			Assert.Null(follow.trackingObject);
			UseAt(x);
			Run(1);
		}
		Assert.Same(bigAction.transform, follow.trackingObject);

		// The finish platform leaves once the girl stands on it, and the level ends on the right below.
		At(5, -20);
		Frames(2);
		Assert.False(platform.liftMoving);
		At(5, -32);
		Frames(2);
		Assert.True(platform.liftMoving);
		At(16, -32);
		Frames(2);
		Assert.Same(platform.transform, girl.transform.parent);
		Assert.False(follow.enabled);
		Assert.Empty(errors);
	}

	/// <summary>Level 110's finale objects: the finish (table, teleport, fireworks) and the helper's countdown.</summary>
	static HelperCountdown Finale(out Level110Finish finish, out Lift table, out GameObject firework)
	{
		(firework = Make("Firework")).SetActive(false);
		(table = Obj("Table", 60).AddComponent<Lift>()).maxDistance = 5;
		finish = Add<Level110Finish>(Obj("Finish", 50), ("table", table), ("Teleport", Make("Teleport").AddComponent<Teleport>()),
			("Level110Fireworks", Add<Level110Fireworks>(Make("Fireworks"), ("Fireworks", new[] { firework }), ("Delays", new[] { 1f }))));
		var countdown = Add<HelperCountdown>(Obj("Countdown", 40), ("seconds", 3), ("Numbers", Sprites(4)), ("Level110Finish", finish));
		SetField(countdown, "display", countdown.GetComponent<SpriteRenderer>());
		return countdown;
	}

	[Fact]
	public void J32_Level110ConsoleBossSchemaCountdownAndFinale()
	{
		Level110Comp comp = null;
		Beast beast = null;
		LiftHorizontal platform1 = null;
		Helper helper = null;
		HelperCountdown countdown = null;
		GameObject schema = null, leaf = null, firework = null;
		Level110Finish finish = null;
		Lift table = null;
		Scene("Level110", l =>
		{
			GameObject b = Obj("Beast", 5, 10), gun = Obj("Gun", 5, 10), c = Obj("Comp", 0, 0, 1), screen = Obj("Screen0", 0, 3), p1 = Obj("Platform1", 0, 20);
			b.AddComponent<Rigidbody2D>();
			Kid(b, "Body").AddComponent<Animator>();
			beast = Add<Beast>(b, ("head", b.GetComponent<SpriteRenderer>()), ("BeastGunVertical", Add<BeastGunVertical>(gun, ("beast", b), ("beastAnim", b.GetComponentInChildren<Animator>()),
				("point", gun.transform), ("rocket", Prefab("Rocket", typeof(Rigidbody2D), typeof(Rocket)).GetComponent<Rigidbody2D>()))));
			beast.HP = 3;
			b.SetActive(false);

			c.AddComponent<Animator>();
			screen.AddComponent<TvFlashing>();
			(schema = Make("Schema")).SetActive(false);
			(platform1 = Add<LiftHorizontal>(p1, ("Collider", p1.transform))).maxDistance = 10;
			Sprite[] sprites = Sprites(7);
			comp = Add<Level110Comp>(c, ("Screen0", screen.GetComponent<SpriteRenderer>()), ("Screen1", Obj("Screen1", 0).GetComponent<SpriteRenderer>()),
				("Screen2", Obj("Screen2", 0).GetComponent<SpriteRenderer>()), ("Schema", schema), ("Middle", sprites), ("Left", sprites), ("Right", sprites),
				("Icons", new[] { Make("I").AddComponent<BackgroundFan>(), Make("I").AddComponent<BackgroundFan>() }), ("Balls", new SpriteRenderer[0]),
				("Buttons", new[] { Obj("B", 0), Obj("B", 0), Obj("B", 0) }.Select(o => o.GetComponent<SpriteRenderer>()).ToArray()), ("ButtonsSprites", sprites),
				("CameraAction", Add<CameraAction>(Make("Action"), ("useObject", c))), ("Platform1", platform1), ("checkpoint", Make("Checkpoint").AddComponent<BoxCollider2D>()));
			SetField(comp, "BeastController", Add<BeastController>(Make("BeastController"), ("Beast", beast), ("Level110Comp", comp), ("BossHealth", Make("BossHealth").AddComponent<BossHealth>())));

			countdown = Finale(out finish, out table, out firework);
			StandAt(50, finish.gameObject);
			(helper = Make("Helper").AddComponent<Helper>()).gameObject.SetActive(false);
			Add<Level110Leaf>(leaf = Make("Leaf"), ("Helper", helper), ("HelperCountdown", countdown));
		});

		// The console: the right button boots it and the boss comes 4.6 s later; pressing it again before the boss dies does nothing.
		UseAt(2, -1);
		Run(4.7f);
		Assert.True(beast.gameObject.activeSelf);
		UseAt(2, -1);
		Run(4);
		Assert.False(schema.activeSelf);

		// Three hits (the rockets' job) kill the boss; 4 s later the CameraAction brings the console back, and the right button shows the schema.
		for (int i = 0; i < 3; i++) beast.Hurt();
		Run(5);
		Assert.True(beast.dead);
		UseAt(2, -1);
		Run(3.7f);
		Assert.True(comp.schema && schema.activeSelf);

		// The schema platforms: the middle button twice selects entry 2, which moves nothing; the left one twice, back to 0, moves platform 1.
		foreach (float x in new[] { -1.5f, -1.5f, 2, -3, -3, 2 })
		{
			Assert.False(platform1.liftMoving);
			UseAt(x, -1);
			Run(0.2f);
		}
		Assert.True(platform1.liftMoving);

		// The leaf: the ghost brings no helper; the girl does, and the countdown starts 8.2 s later. Using the finish first stops it.
		Touch(leaf, level.player2);
		Assert.False(helper.gameObject.activeSelf);
		Touch(leaf, girl);
		Assert.True(helper.inScene);
		Run(8.3f);
		Assert.Equal("3", countdown.GetComponent<SpriteRenderer>().sprite.name);
		UseAt(50);
		Assert.True(BlockInputs.blockInputs);
		Run(2);
		Assert.True(countdown.stopCountdown);
		Assert.False(countdown.finishCountdown);
		Assert.True(firework.activeSelf && table.liftMoving);
		Assert.Empty(errors);
	}

	[Fact]
	public void HelperCountdownRunOutLetsTheHelperFinishTheLevel()
	{
		HelperCountdown countdown = null;
		Level110Finish finish = null;
		Scene("Level110", l => countdown = Finale(out finish, out _, out _));
		countdown.StartCountdown();
		Run(3.1f);
		Assert.True(countdown.finishCountdown);
		Assert.False(finish.oneTime);
		Run(2);
		Assert.True(countdown.finishAfterHelp && finish.oneTime);
		Assert.False(countdown.stopCountdown);
		Assert.Empty(errors);
	}
}
