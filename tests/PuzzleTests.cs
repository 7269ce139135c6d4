using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The puzzles of levels 106 to 110, played through each level's own scripts.</summary>
public class PuzzleTests : EngineTest
{
	LevelScene level;

	/// <summary>An object with a sprite and a sound whose clip lasts <c>len</c> seconds.</summary>
	static GameObject Obj(string name, float x, float y = 0, float len = 5)
	{
		GameObject go = new GameObject(name, typeof(SpriteRenderer), typeof(AudioSource));
		go.transform.position = new Vector3(x, y, 0);
		go.audio.clip = AudioClip.Create(name, len);
		go.audio.playOnAwake = false;
		return go;
	}

	static Stand StandAt(float x, GameObject use, string answer = null)
	{
		Stand s = LevelScene.Add<Stand>(Obj("Stand", x), ("Colors", new Sprite[0]), ("keyPadMode", answer != null));
		s.useObject = use;
		s.keyPadAnswer = answer;
		return s;
	}

	static T Add<T>(GameObject go, params (string, object)[] f) where T : Component { return LevelScene.Add<T>(go, f); }

	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	static Cutout CutoutAt(float x, GameObject use)
	{
		GameObject go = Obj("Cutout", x);
		go.AddComponent<Animator>();
		Cutout c = LevelScene.Add<Cutout>(go, ("ObjectsOn", new GameObject[0]));
		c.useObject = use;
		return c;
	}

	/// <summary>Puts the girl at (x, y) and presses Use there.</summary>
	void UseAt(float x, float y = 0)
	{
		level.player1.transform.position = new Vector3(x, y, 0);
		EngineHost.Frame();
		EngineHost.Tap(KeyCode.E);
	}

	void Keys(params KeyCode[] keys)
	{
		foreach (KeyCode k in keys) EngineHost.Tap(k);
	}

	static Color[] Colors(int n)
	{
		return Enumerable.Range(0, n).Select(i => new Color(i / 10f, 0, 0)).ToArray();
	}

	[Fact]
	public void J28_Level106FountainsDrumLightSwitchAndCodes()
	{
		GameObject pool = null, speakerGo = null, drum = null, cameraActionGo = null;
		Level106DrumLight drumLight = null;
		Level106LightSwitch lightSwitch = null;
		Lift lift = null;
		FountainController[] fountains = new FountainController[5];
		level = new LevelScene(l =>
		{
			l.camera.AddComponent<CameraFollow>();
			pool = Obj("Fountains", 5, -17, 10);
			Level106Fountains f = pool.AddComponent<Level106Fountains>();
			for (int i = 0; i < 5; i++)
			{
				GameObject fc = Obj("Fountain" + i, i, -17);
				fc.AddComponent<ParticleSystem>();
				fc.AddComponent<Sound2D>();
				GameObject push = LevelScene.Child(fc, "Push", Vector3.zero);
				push.SetActive(false);
				fountains[i] = LevelScene.Add<FountainController>(fc, ("FountainParticle", fc.GetComponent<ParticleSystem>()), ("FountainScript", push));
				EngineHost.SetField(f, "FountainController" + (i + 1), fountains[i]);
			}

			speakerGo = Obj("Speaker", 70);
			speakerGo.AddComponent<Level106Speaker>();
			Cutout cutout = CutoutAt(60, speakerGo);
			GameObject lightGo = Obj("DrumLight", 50, 3);
			drumLight = LevelScene.Add<Level106DrumLight>(lightGo, ("lightBack", Obj("LightBack", 50, 3).GetComponent<SpriteRenderer>()),
				("colors", Colors(7)), ("colorsBack", Colors(7)), ("Cutout", cutout));
			drum = Obj("Drum", 50);
			LevelScene.Add<JumpOn>(drum, ("anim", drum.AddComponent<Animator>()), ("boom", AudioClip.Create("boom", 1)), ("Level106DrumLight", drumLight));

			GameObject switchGo = Obj("LightSwitch", 30);
			switchGo.AddComponent<Sound2D>().enabled = false;
			switchGo.AddComponent<TvFlashing>().enabled = false;
			lightSwitch = LevelScene.Add<Level106LightSwitch>(switchGo, ("colors", Colors(8)));
			StandAt(30, switchGo);

			cameraActionGo = new GameObject("CameraAction");
			CameraAction action = cameraActionGo.AddComponent<CameraAction>();
			Level106Controller shared = null;
			foreach (var (digit, x) in new[] { ("0", 100f), ("1", 110f), ("3", 120f) })
			{
				GameObject b = Obj("Button" + digit, x);
				Level106Controller c = LevelScene.Add<Level106Controller>(b, ("add", digit), ("tvLight", b.GetComponent<SpriteRenderer>()), ("CameraAction", action));
				shared = shared ?? c;
				EngineHost.SetField(c, "level106Controller", shared);
				StandAt(x, b);
			}

			GameObject liftGo = Obj("Lift", 140);
			lift = LevelScene.Add<Lift>(liftGo, ("changeDirection", true));
			lift.maxDistance = 5;
			StandAt(130, liftGo, "513");
		}, "Level106");
		EngineHost.Frames(2);

		// The tune waits for the girl at the pool: elsewhere below, nothing plays.
		level.player1.transform.position = new Vector3(15, -16, 0);
		EngineHost.Run(2);
		Assert.False(pool.audio.isPlaying);
		level.player1.transform.position = new Vector3(5, -16, 0);
		EngineHost.Run(1.3f);
		Assert.True(pool.audio.isPlaying);
		Assert.True(fountains[0].transform.Find("Push").gameObject.activeSelf);
		Assert.False(fountains[2].transform.Find("Push").gameObject.activeSelf);
		EngineHost.Run(10.5f);
		Assert.True(pool.GetComponent<Level106Fountains>().singingDone);
		Assert.False(fountains[2].gameObject.activeSelf);
		Assert.Equal(-4.3f, fountains[0].transform.position.x, 3);

		// Each jump on the drum turns its light one colour on (from 4); the cutout works the speaker on colour 3 only.
		Collider2D girl = level.player1.GetComponent<Collider2D>();
		for (int jump = 0; jump < 5; jump++)
		{
			drum.SendMessage("OnTriggerEnter2D", girl);
			drum.SendMessage("OnTriggerExit2D", girl);
		}
		Assert.Equal(0.2f, drumLight.GetComponent<SpriteRenderer>().color.r, 3);
		UseAt(60);
		Assert.False(speakerGo.audio.isPlaying);
		EngineHost.Run(1);
		drum.SendMessage("OnTriggerEnter2D", girl);
		Assert.True(drumLight.beenUsed);
		UseAt(60);
		Assert.True(speakerGo.audio.isPlaying);
		EngineHost.Run(1);
		UseAt(60);
		Assert.False(speakerGo.audio.isPlaying);

		// The light switch turns the lamp's colour and flicker on.
		UseAt(30);
		Assert.Equal(0.1f, lightSwitch.GetComponent<SpriteRenderer>().color.r, 3);
		Assert.True(lightSwitch.GetComponent<TvFlashing>().enabled);
		Assert.True(lightSwitch.GetComponent<Sound2D>().enabled);

		// The digit buttons: 1-0-3-3 does nothing, 0-0-1-3 sends the camera to the CameraAction.
		CameraFollow follow = level.camera.GetComponent<CameraFollow>();
		foreach (float x in new[] { 110f, 100f, 120f, 120f }) UseAt(x);
		Assert.Null(follow.trackingObject);
		foreach (float x in new[] { 100f, 100f, 110f, 120f }) UseAt(x);
		Assert.Same(cameraActionGo.transform, follow.trackingObject);

		// Code 513 on the keypad works the lift; 514 is refused.
		UseAt(130);
		Keys(KeyCode.Alpha5, KeyCode.Alpha1, KeyCode.Alpha4, KeyCode.Return);
		Assert.Equal("ACCESS DENIED", level.uiKeyPadText.text);
		EngineHost.Run(1.1f);
		Keys(KeyCode.Alpha5, KeyCode.Alpha1, KeyCode.Alpha3, KeyCode.Return);
		EngineHost.Run(1.1f);
		Assert.Equal("513", level.keyPad.lastEntered);
		Assert.True(lift.liftMoving);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J29_Level107PlateHelmPirateAndMotorboat()
	{
		GameObject hologram = null, helmGo = null, boat = null, ship = null;
		Lift anchor = null;
		Stand helmStand = null;
		Pilot pilot = null;
		LiftHorizontal boatLift = null;
		level = new LevelScene(l =>
		{
			l.camera.AddComponent<CameraFollow>();
			l.panel.finish = new GameObject("Finish", typeof(Finish));
			hologram = new GameObject("Hologram");
			LevelScene.Add<Level107Floor>(Obj("Floor", 20), ("Level107Projector", LevelScene.Add<Level107Projector>(new GameObject("Projector"), ("hologram", hologram))));

			GameObject stand = Obj("Helm", 40);
			LevelScene.Child(stand, "Front", Vector3.zero);
			helmGo = LevelScene.Child(stand, "Light", Vector3.zero);
			helmGo.AddComponent<SpriteRenderer>();
			helmGo.AddComponent<AudioSource>().clip = AudioClip.Create("helm", 100);
			anchor = Obj("Anchor", 50).AddComponent<Lift>();
			anchor.maxDistance = 5;
			LevelScene.Add<Level107Helm>(helmGo, ("anchor", anchor), ("red", Sprite.Create("red")), ("green", Sprite.Create("green")));
			helmStand = LevelScene.Add<Stand>(stand, ("Colors", new Sprite[0]));
			helmStand.useObject = helmGo;

			boat = Obj("Motorboat", 0, 0, 100);
			LevelScene.Child(boat, "Anim", Vector3.zero).AddComponent<Animator>();
			GameObject lift = Obj("Lift", 0);
			lift.transform.parent = boat.transform;
			boatLift = LevelScene.Add<LiftHorizontal>(lift, ("Collider", LevelScene.Child(boat, "Collider", Vector3.zero).transform));
			boatLift.minDistance = -30;
			boatLift.Speed = 10;
			LevelScene.Add<LiftHorizontalCollider>(LevelScene.Child(boat, "Rider", Vector3.zero), ("LiftHorizontal", boatLift));
			Level107Motorboat motorboat = LevelScene.Add<Level107Motorboat>(boat, ("boatBase", LevelScene.Child(boat, "Base", Vector3.zero).transform),
				("boatCollider", boat.transform.Find("Collider")), ("BackgroundFan", new GameObject("Fan").AddComponent<BackgroundFan>()),
				("lightObject", boat.GetComponent<SpriteRenderer>()), ("LightSprite", new[] { Sprite.Create("l0"), Sprite.Create("l1"), Sprite.Create("on") }));
			GameObject ground = new GameObject("Ground", typeof(BoxCollider2D));
			ground.layer = LayerMask.NameToLayer("Ground");
			ground.GetComponent<BoxCollider2D>().size = new Vector2(100, 1);
			ground.transform.position = new Vector3(0, -1, 0);

			ship = Obj("Pirate", -6, -10);
			ship.AddComponent<Rigidbody2D>();
			GameObject body = LevelScene.Child(ship, "Body", Vector3.zero);
			body.AddComponent<Animator>();
			GameObject heal = LevelScene.Child(ship, "Heal", Vector3.zero);
			heal.AddComponent<Renderer>();
			pilot = LevelScene.Add<Pilot>(ship, ("head", body.AddComponent<SpriteRenderer>()), ("lightOn", new GameObject("Light")), ("heal", heal.AddComponent<ParticleSystem>()));
			GameObject door = new GameObject("Door", typeof(Door));
			door.SetActive(false);
			GameObject shield = new GameObject("Shield");
			LevelScene.Add<PirateController>(Obj("Fight", 0, -5), ("Door", door.GetComponent<Door>()), ("Pilot", pilot),
				("BossHealth", new GameObject("BossHealth").AddComponent<BossHealth>()), ("shield", shield), ("shieldPrefab", shield), ("Level107Motorboat", motorboat));
		}, "Level107");
		EngineHost.Frames(2);

		// The plate shows the hologram only while someone stands on it.
		level.player1.transform.position = new Vector3(20.1f, 0.5f, 0);
		EngineHost.Frames(2);
		Assert.True(hologram.activeSelf);
		level.player1.transform.position = new Vector3(22, 0.5f, 0);
		EngineHost.Frames(2);
		Assert.False(hologram.activeSelf);

		// The helm: stopping the wheel at 1, 9, then 0 is wrong; 1, 2, 0 turns the light green and hands the stand to the anchor.
		SpriteRenderer helmLight = helmGo.GetComponent<SpriteRenderer>();
		UseAt(40);
		foreach (int stop in new[] { 100, 190, -1, 360, 100, 280, -1 })
		{
			Assert.NotEqual("green", helmLight.sprite?.name);
			if (stop == 360) { UseAt(40); continue; }
			while (EngineHost.GetField<int>(helmGo.GetComponent<Level107Helm>(), "rotation") % 360 != (stop < 0 ? 0 : stop)) EngineHost.Frame();
			if (stop > 0) EngineHost.Tap(KeyCode.E);
			EngineHost.Frames(3);
		}
		EngineHost.Frames(3);
		Assert.Equal("green", helmLight.sprite.name);
		Assert.Same(anchor.gameObject, helmStand.useObject);
		UseAt(40);
		Assert.True(anchor.liftMoving);

		// The ghost does not start the fight; the girl does. Ten hits kill the pilot, and the boat is armed 2 s later.
		EngineHost.Run(1);
		GameObject.Find("Fight").SendMessage("OnTriggerEnter2D", level.player2.GetComponent<Collider2D>());
		Assert.False(ship.activeSelf);
		level.player1.transform.position = new Vector3(5, 0, 0);
		GameObject.Find("Fight").SendMessage("OnTriggerEnter2D", level.player1.GetComponent<Collider2D>());
		Assert.True(ship.activeSelf);
		EngineHost.Run(1);
		for (int i = 0; i < 10; i++) pilot.Hurt();
		EngineHost.Run(2.1f);
		Assert.True(pilot.dead);
		Assert.Equal(1, level.panel.GetComponent<ScorePanel>().scoreKills);
		Assert.Equal("on", boat.GetComponent<SpriteRenderer>().sprite.name);

		// The boat waits for the girl to stand on it, sets off 3 s later, and at the far left the level ends.
		EngineHost.Run(3);
		Assert.False(boatLift.liftMoving);
		level.player1.transform.position = new Vector3(-2, 0, 0);
		EngineHost.Run(3.2f);
		Assert.True(boatLift.liftMoving);
		level.player1.transform.position = new Vector3(-16, 0, 0);
		EngineHost.Frames(2);
		Assert.Equal(new Vector3(-19.6f, -21, 0), level.player1.transform.position);
		Assert.False(level.camera.GetComponent<CameraFollow>().enabled);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J30_Level108BoatTvsDetonatorVintageDropAndTable()
	{
		GameObject boat = null, controller = null, barricadeNew = null, barricadeOld = null, drop = null, table = null;
		Tv[] tvs = new Tv[3];
		Level108VintageSwitch vintage = null;
		level = new LevelScene(l =>
		{
			l.camera.AddComponent<CameraFollow>();
			boat = Obj("Motorboat", -30, -30, 100);
			LevelScene.Child(boat, "Anim", Vector3.zero).AddComponent<Animator>();
			LevelScene.Add<LiftHorizontal>(Obj("Lift", -30, -30), ("Collider", LevelScene.Child(boat, "Collider", Vector3.zero).transform)).transform.parent = boat.transform;
			LevelScene.Add<Level108Motorboat>(boat, ("boatBase", boat.transform), ("boatCollider", boat.transform.Find("Collider")),
				("BackgroundFan", LevelScene.Add<BackgroundFan>(new GameObject("Fan"), ("speed", 30f))), ("lightObject", boat.GetComponent<SpriteRenderer>()),
				("LightSprite", new[] { Sprite.Create("l0"), Sprite.Create("l1") }));

			Sprite[] digits = Enumerable.Range(0, 10).Select(i => Sprite.Create("" + i)).ToArray();
			for (int i = 0; i < 3; i++)
			{
				tvs[i] = new GameObject("Tv" + i, typeof(Tv)).GetComponent<Tv>();
				tvs[i].Sprites = digits;
				LevelScene.Child(tvs[i].gameObject, "Number", Vector3.zero).AddComponent<SpriteRenderer>();
			}
			controller = Obj("Controller", 0);
			barricadeNew = new GameObject("New");
			barricadeOld = new GameObject("Old");
			barricadeOld.SetActive(false);
			Level108Controller c = LevelScene.Add<Level108Controller>(controller, ("Lift", Obj("Lift", 0, 50).AddComponent<Lift>()),
				("CameraAction", new GameObject("CameraAction", typeof(CameraAction)).GetComponent<CameraAction>()),
				("tv1", tvs[0]), ("tv2", tvs[1]), ("tv3", tvs[2]), ("Numbers", new SpriteRenderer[0]), ("barricadeNew", barricadeNew), ("barricadeOld", barricadeOld),
				("bombExplosion", LevelScene.Prefab("Explosion")), ("bombCircle", LevelScene.Prefab("Circle")), ("BoomPos", new Vector3[4]));
			for (int i = 0; i < 4; i++)
			{
				GameObject light = Obj("Light" + i, 0, 5);
				EngineHost.SetField(c, "light" + (i + 1), light.AddComponent<Level108DetonatorLight>());
				StandAt(20 + 10 * i, LevelScene.Add<Level108StandTv>(Obj("StandTv", 0, 5), ("add1", i == 0 ? 1 : 0), ("add2", i == 0 ? 1 : 0), ("add3", i == 0 ? 1 : 0),
					("tv1", tvs[0]), ("tv2", tvs[1]), ("tv3", tvs[2]), ("detLight", light.GetComponent<Level108DetonatorLight>()), ("level108Controller", c)).gameObject);
			}
			foreach (string n in new[] { "numberSprite1", "numberSprite2", "numberSprite3" })
				EngineHost.SetField(c, n, Obj(n, 0, 5).GetComponent<SpriteRenderer>());
			CutoutAt(10, controller);
			StandAt(60, controller);

			GameObject lines = new GameObject("Lines", typeof(Renderer));
			vintage = LevelScene.Add<Level108VintageSwitch>(Obj("Switch", 80), ("Line1", lines), ("Line2", lines));
			CutoutAt(80, vintage.gameObject);
			drop = Obj("Drop", 90);
			GameObject background = new GameObject("Background", typeof(Animator), typeof(AudioSource));
			GameObject box = new GameObject("BombBoxDrop");
			box.tag = "Trigger";
			LevelScene.Add<Level108VintageDrop>(drop, ("Level108VintageSwitch", vintage), ("bombBoxDrop", EngineHost.Prefab(box)),
				("Level108Background", background.AddComponent<Level108Background>()));
			CutoutAt(90, drop);

			table = Obj("Table", 120);
			LevelScene.Add<Level108WoodFinish>(table, ("BombDrop", l.player1.GetComponent<BombDrop>()), ("tableAnim", table.AddComponent<Animator>()),
				("screen", table.GetComponent<SpriteRenderer>()), ("Sprites", digits), ("bombExplosion", LevelScene.Prefab("Explosion")), ("bombCircle", LevelScene.Prefab("Circle")));
		}, "Level108");
		EngineHost.Frames(2);

		// The boat ride stops its engine after 7.5 s and the fan slows down; its light blinks once the lift reaches -14.2.
		Assert.True(boat.GetComponentInChildren<Animator>().IsTriggered("RunOn"));
		EngineHost.Run(9);
		Assert.True(boat.GetComponentInChildren<Animator>().IsTriggered("RunOff"));
		Assert.InRange(Object.FindObjectOfType<BackgroundFan>().speed, 0.5f, 29);
		Assert.False(boat.audio.isPlaying);
		boat.GetComponentInChildren<LiftHorizontal>().transform.localPosition = new Vector3(-14.2f, 0, 0);
		EngineHost.Frames(2);
		Assert.Equal("l1", boat.GetComponent<SpriteRenderer>().sprite.name);

		// Show mode (the cutout) shows 5-5-5 and locks the TVs; outside it, the stand adds one to each until 5-5-5 runs the CameraAction.
		CameraFollow follow = level.camera.GetComponent<CameraFollow>();
		UseAt(10);
		UseAt(20);
		Assert.Equal(0, tvs[0].number);
		EngineHost.Run(1);
		UseAt(10);
		for (int i = 0; i < 5; i++) UseAt(20);
		Assert.Equal(5, tvs[2].number);
		Assert.NotNull(follow.trackingObject);

		// Now each stand turns its detonator light; with three of four lit the detonator does nothing, with four it swaps the barricade.
		for (int i = 0; i < 3; i++) UseAt(20 + 10 * i);
		UseAt(60);
		EngineHost.Run(1.2f);
		Assert.True(barricadeNew.activeSelf);
		UseAt(50);
		UseAt(60);
		EngineHost.Run(1.2f);
		Assert.False(barricadeNew.activeSelf);
		Assert.True(barricadeOld.activeSelf);
		Assert.Equal(4, GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "Explosion(Clone)"));

		// The vintage switch: holding three bombs it snaps back to red; with none, the drop lays three bomb boxes and turns it red.
		UseAt(80);
		EngineHost.Run(0.5f);
		Assert.True(vintage.red);
		level.player1.GetComponent<BombDrop>().bombCount = 0;
		EngineHost.Run(1);
		UseAt(80);
		EngineHost.Run(1);
		Assert.False(vintage.red);
		UseAt(90);
		EngineHost.Run(1);
		Assert.True(vintage.red);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Trigger").Length);

		// The wood table lowers under the girl and takes a bomb (not other things): its screen, three blasts, bomb laying paused 3 s.
		level.player1.transform.position = new Vector3(121, 1, 0);
		GameObject bomb = new GameObject("Bomb", typeof(CircleCollider2D));
		table.SendMessage("OnTriggerEnter2D", level.player2.GetComponent<Collider2D>());
		Assert.Null(table.GetComponent<SpriteRenderer>().sprite);
		bomb.tag = "Bomb";
		table.SendMessage("OnTriggerEnter2D", bomb.GetComponent<Collider2D>());
		EngineHost.Frame();
		Assert.False(table.GetComponent<Animator>().GetBool("Up"));
		Assert.Equal("1", table.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(bomb == null);
		Assert.False(level.player1.GetComponent<BombDrop>().allow);
		EngineHost.Run(3.1f);
		Assert.True(level.player1.GetComponent<BombDrop>().allow);
		Assert.Equal(7, GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "Explosion(Clone)"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J31_Level109SlotsCardsPowerDialsAndFinish()
	{
		Level109Cylinder[] slots = new Level109Cylinder[3];
		GameObject[] dice = new GameObject[3];
		Level109Card[] cards = new Level109Card[4];
		Level109Stand slotStand = null;
		Level109Power power = null;
		GameObject symbol = null, bigAction = null, ground = null;
		LiftHorizontal platform = null;
		level = new LevelScene(l =>
		{
			l.camera.AddComponent<CameraFollow>();
			l.panel.finish = new GameObject("Finish", typeof(Finish));
			(symbol = new GameObject("Symbol")).SetActive(false);
			for (int i = 2; i >= 0; i--)
				slots[i] = Add<Level109Cylinder>(Obj("Cylinder" + i, 0), ("first", i == 0), ("slot", i < 2 ? slots[i + 1].gameObject : null));
			for (int i = 0; i < 3; i++) { dice[i] = new GameObject("Dice", typeof(Rigidbody2D)); dice[i].SetActive(false); }
			slotStand = Add<Level109Stand>(Obj("SlotStand", 20), ("slot1", slots[0]), ("slot2", slots[1]), ("slot3", slots[2]), ("greenSprites", new Sprite[5]));
			EngineHost.SetField(slotStand, "green", slotStand.GetComponent<SpriteRenderer>());
			StandAt(20, slotStand.gameObject);
			Lift lift = Obj("Lift", 0, 90).AddComponent<Lift>();
			Level109Rockets rockets = Add<Level109Rockets>(Obj("Rockets", 44), ("slots", slots.Select(c => c.gameObject).ToArray()), ("DiceTrs", dice.Select(d => d.transform).ToArray()),
				("rocket", LevelScene.Prefab("Rocket", typeof(Rigidbody2D)).GetComponent<Rigidbody2D>()), ("CameraAction", new GameObject("SlotAction", typeof(CameraAction)).GetComponent<CameraAction>()),
				("Level109Stand", slotStand), ("Symbols", new[] { symbol }), ("Cylinders", new[] { new Material(), new Material(), new Material() }), ("Lift", lift),
				("CylinderTexture1", new Texture[2]), ("CylinderTexture2", new Texture[2]), ("CylinderTexture3", new Texture[2]));

			for (int i = 0; i < 4; i++)
				(cards[i] = Add<Level109Card>(LevelScene.Child(new GameObject("Card"), "Face", Vector3.zero), ("Sprites", new[] { Sprite.Create("face"), Sprite.Create("back") }))).gameObject.AddComponent<SpriteRenderer>();
			CutoutAt(30, Add<Level109CardController>(new GameObject("Cards"), ("Cards", cards)).gameObject);

			Level109Wheel[] wheels = new Level109Wheel[3];
			for (int i = 0; i < 3; i++) StandAt(40 + 10 * i, (wheels[i] = Obj("Wheel", 0).AddComponent<Level109Wheel>()).gameObject);
			bigAction = new GameObject("BigAction", typeof(CameraAction));
			GameObject bigParent = Obj("BigWheel", 0);
			bigParent.AddComponent<Sound2D>().enabled = false;
			Level109WheelBig big = Add<Level109WheelBig>(LevelScene.Child(bigParent, "Wheel", Vector3.zero), ("answer1", 36f), ("answer2", 72f),
				("Level109Wheel1", wheels[0]), ("Level109Wheel2", wheels[1]), ("Level109Wheel3", wheels[2]), ("CameraAction", bigAction.GetComponent<CameraAction>()), ("Symbols", new GameObject[0]));
			GameObject cutscene = new GameObject("Cutscene");
			Add<Level109CameraAction>(cutscene, ("Dice", dice), ("Level109WheelBig", big), ("Level109Rockets", rockets), ("Level109Camera", Add<Level109Camera>(new GameObject("Cam"), ("Lift", lift))));
			GameObject bar = Obj("Power", 80);
			power = Add<Level109Power>(bar, ("useObject", cutscene));
			power.white = LevelScene.Child(bar, "White", Vector3.zero).transform;
			StandAt(80, bar);

			GameObject pf = Obj("Platform", 0, -40);
			platform = Add<LiftHorizontal>(pf, ("Collider", LevelScene.Child(pf, "Collider", Vector3.zero).transform));
			platform.minDistance = -30;
			Add<Level109Finish>(new GameObject("Finish109"), ("platform", pf.transform));
			ground = new GameObject("Ground", typeof(BoxCollider2D));
			ground.layer = LayerMask.NameToLayer("Ground");
			ground.GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
			ground.transform.position = new Vector3(10, -33, 0);
		}, "Level109");
		EngineHost.Frames(2);

		// The slot machine: each spin fires as many rockets as its three stops are worth; the fifth shows the dice and locks it.
		int fired = 0;
		for (int spin = 0; spin < 6; spin++)
		{
			UseAt(20);
			Assert.Equal(spin < 5, slots[0].rotate);
			while (slots.Any(c => c.rotate)) EngineHost.Frame();
			fired += slots.Sum(c => new[] { -108, -288 }.Contains((int)c.iRotation) ? 1 : new[] { -144, -324 }.Contains((int)c.iRotation) ? 2 : new[] { -180, -360 }.Contains((int)c.iRotation) ? 3 : 0);
			EngineHost.Run(7);
			Assert.Equal(fired, Count("Rocket(Clone)"));
			Assert.Equal(spin >= 4, dice[2].activeSelf);
		}
		Assert.False(slotStand.allowed);

		// The cards: the cutout turns card 2 face down and card 3 face up.
		UseAt(30);
		Assert.False(cards[2].front);
		Assert.True(cards[3].front);

		// The power bar: slow presses are undone by the refill; quick ones empty it and start the cutscene, which brings the big wheel and the symbols.
		for (int i = 0; i < 10; i++) { UseAt(80); EngineHost.Run(0.5f); }
		Assert.False(power.done);
		for (int i = 0; i < 40 && !power.done; i++) UseAt(80);
		Assert.True(power.done);
		Assert.True(level.player1.GetComponent<PlayerControl>().blockHorizontalInputs);
		EngineHost.Run(9.5f);
		Assert.True(symbol.activeSelf);
		Assert.False(level.player1.GetComponent<PlayerControl>().blockHorizontalInputs);

		// The dials: 36-36-0 is wrong; 36-72-0 runs the big wheel's CameraAction.
		CameraFollow follow = level.camera.GetComponent<CameraFollow>();
		foreach (float x in new[] { 40f, 50f }) { UseAt(x); EngineHost.Run(1); }
		Assert.Null(follow.trackingObject);
		UseAt(50);
		EngineHost.Run(1);
		Assert.Same(bigAction.transform, follow.trackingObject);

		// The finish platform leaves when the girl stands on it, and the level ends on the right below.
		level.player1.transform.position = new Vector3(5, -20, 0);
		EngineHost.Frames(2);
		Assert.False(platform.liftMoving);
		level.player1.transform.position = new Vector3(5, -32, 0);
		EngineHost.Frames(2);
		Assert.True(platform.liftMoving);
		level.player1.transform.position = new Vector3(16, -32, 0);
		EngineHost.Frames(2);
		Assert.Same(platform.transform, level.player1.transform.parent);
		Assert.False(follow.enabled);
		Assert.Empty(EngineHost.errors);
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
		level = new LevelScene(l =>
		{
			l.camera.AddComponent<CameraFollow>();
			GameObject b = Obj("Beast", 5, 10);
			b.AddComponent<Rigidbody2D>();
			LevelScene.Child(b, "Body", Vector3.zero).AddComponent<Animator>();
			GameObject gun = Obj("Gun", 5, 10);
			GameObject rocket = LevelScene.Prefab("Rocket", typeof(Rigidbody2D), typeof(Rocket));
			beast = Add<Beast>(b, ("head", b.GetComponent<SpriteRenderer>()), ("BeastGunVertical", Add<BeastGunVertical>(gun, ("beast", b),
				("beastAnim", b.GetComponentInChildren<Animator>()), ("point", gun.transform), ("rocket", rocket.GetComponent<Rigidbody2D>()))));
			beast.HP = 3;
			b.SetActive(false);

			GameObject c = Obj("Comp", 0, 0, 1);
			c.AddComponent<Animator>();
			GameObject screen0 = Obj("Screen0", 0, 3);
			screen0.AddComponent<TvFlashing>();
			schema = new GameObject("Schema");
			schema.SetActive(false);
			GameObject action = new GameObject("CameraAction");
			GameObject p1 = Obj("Platform1", 0, 20);
			platform1 = Add<LiftHorizontal>(p1, ("Collider", p1.transform));
			platform1.maxDistance = 10;
			Sprite[] sprites = Enumerable.Range(0, 7).Select(i => Sprite.Create("" + i)).ToArray();
			comp = Add<Level110Comp>(c, ("Screen0", screen0.GetComponent<SpriteRenderer>()), ("Screen1", Obj("Screen1", 0).GetComponent<SpriteRenderer>()),
				("Screen2", Obj("Screen2", 0).GetComponent<SpriteRenderer>()), ("Schema", schema), ("Middle", sprites), ("Left", sprites), ("Right", sprites),
				("Icons", new[] { new GameObject("I").AddComponent<BackgroundFan>(), new GameObject("I").AddComponent<BackgroundFan>() }), ("Balls", new SpriteRenderer[0]),
				("Buttons", new[] { Obj("B", 0).GetComponent<SpriteRenderer>(), Obj("B", 0).GetComponent<SpriteRenderer>(), Obj("B", 0).GetComponent<SpriteRenderer>() }),
				("ButtonsSprites", sprites), ("CameraAction", Add<CameraAction>(action, ("useObject", c))), ("Platform1", platform1),
				("checkpoint", new GameObject("Checkpoint").AddComponent<BoxCollider2D>()));
			EngineHost.SetField(comp, "BeastController", Add<BeastController>(new GameObject("BeastController"), ("Beast", beast), ("Level110Comp", comp),
				("BossHealth", new GameObject("BossHealth").AddComponent<BossHealth>())));

			(firework = new GameObject("Firework")).SetActive(false);
			GameObject t = Obj("Table", 60);
			table = t.AddComponent<Lift>();
			table.maxDistance = 5;
			finish = Add<Level110Finish>(Obj("Finish", 50), ("table", table), ("Teleport", new GameObject("Teleport").AddComponent<Teleport>()),
				("Level110Fireworks", Add<Level110Fireworks>(new GameObject("Fireworks"), ("Fireworks", new[] { firework }), ("Delays", new[] { 1f }))));
			StandAt(50, finish.gameObject);
			GameObject h = new GameObject("Helper");
			helper = h.AddComponent<Helper>();
			h.SetActive(false);
			countdown = Add<HelperCountdown>(Obj("Countdown", 40), ("seconds", 3), ("Numbers", sprites), ("Level110Finish", finish));
			EngineHost.SetField(countdown, "display", countdown.GetComponent<SpriteRenderer>());
			leaf = new GameObject("Leaf");
			Add<Level110Leaf>(leaf, ("Helper", helper), ("HelperCountdown", countdown));
		}, "Level110");
		EngineHost.Frames(2);

		// The console: the right button boots it and the boss comes 4.6 s later; pressing it again before the boss dies does nothing.
		UseAt(2, -1);
		EngineHost.Run(4.7f);
		Assert.True(beast.gameObject.activeSelf);
		UseAt(2, -1);
		EngineHost.Run(4);
		Assert.False(schema.activeSelf);

		// Three hits kill the boss; 4 s later the CameraAction brings the console back, and the right button shows the schema.
		for (int i = 0; i < 3; i++) beast.Hurt();
		EngineHost.Run(5);
		Assert.True(beast.dead);
		UseAt(2, -1);
		EngineHost.Run(3.7f);
		Assert.True(comp.schema);
		Assert.True(schema.activeSelf);

		// The schema platforms: the middle button twice selects entry 2, which moves nothing; the left one twice, back to 0, moves platform 1.
		UseAt(-1.5f, -1);
		UseAt(-1.5f, -1);
		UseAt(2, -1);
		Assert.False(platform1.liftMoving);
		EngineHost.Run(0.3f);
		UseAt(-3, -1);
		UseAt(-3, -1);
		UseAt(2, -1);
		Assert.True(platform1.liftMoving);

		// The leaf: the ghost brings no helper; the girl does, and the countdown starts 8.2 s later. Using the finish first stops it.
		leaf.SendMessage("OnTriggerEnter2D", level.player2.GetComponent<Collider2D>());
		Assert.False(helper.gameObject.activeSelf);
		leaf.SendMessage("OnTriggerEnter2D", level.player1.GetComponent<Collider2D>());
		Assert.True(helper.inScene);
		EngineHost.Run(8.3f);
		Assert.Equal("3", countdown.GetComponent<SpriteRenderer>().sprite.name);
		UseAt(50);
		Assert.True(BlockInputs.blockInputs);
		EngineHost.Run(2);
		Assert.True(countdown.stopCountdown);
		Assert.False(countdown.finishCountdown);
		Assert.True(firework.activeSelf);
		Assert.True(table.liftMoving);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void HelperCountdownRunOutLetsTheHelperFinishTheLevel()
	{
		HelperCountdown countdown = null;
		Level110Finish finish = null;
		level = new LevelScene(l =>
		{
			finish = Add<Level110Finish>(new GameObject("Finish"), ("table", new GameObject("Table").AddComponent<Lift>()), ("Teleport", new GameObject("T").AddComponent<Teleport>()),
				("Level110Fireworks", Add<Level110Fireworks>(new GameObject("Fireworks"), ("Fireworks", new GameObject[0]))));
			countdown = Add<HelperCountdown>(Obj("Countdown", 40), ("seconds", 2), ("Numbers", new Sprite[3]), ("Level110Finish", finish));
			EngineHost.SetField(countdown, "display", countdown.GetComponent<SpriteRenderer>());
		}, "Level110");
		countdown.StartCountdown();
		EngineHost.Run(2.1f);
		Assert.True(countdown.finishCountdown);
		Assert.False(finish.oneTime);
		EngineHost.Run(2);
		Assert.True(countdown.finishAfterHelp);
		Assert.True(finish.oneTime);
		Assert.False(countdown.stopCountdown);
		Assert.Empty(EngineHost.errors);
	}
}
