using UnityEngine;
using Xunit;

public class LevelPuzzleTests : EngineTest
{
	static T At<T>(T c, float x) where T : Component
	{
		c.transform.position = new Vector3(x, 0, 0);
		return c;
	}

	static Stand MakeStand(float x, GameObject use, string code = null)
	{
		Stand s = At(LevelScene.Add<Stand>(new GameObject("Stand", typeof(SpriteRenderer), typeof(AudioSource)),
			("keyPadMode", code != null), ("Colors", new Sprite[0])), x);
		s.keyPadAnswer = code;
		s.useObject = use;
		return s;
	}

	static Cutout MakeCutout(float x, GameObject use)
	{
		return At(LevelScene.Add<Cutout>(new GameObject("Cutout", typeof(Animator), typeof(AudioSource)),
			("useObject", use), ("ObjectsOn", new GameObject[0])), x);
	}

	static Door MakeDoor(float x)
	{
		GameObject d = new GameObject("Door", typeof(AudioSource), typeof(Sound2D));
		EngineHost.SetField(LevelScene.Child(d, "Rays", Vector3.zero).AddComponent<DoorRay>(), "RayLights", new GameObject[0]);
		return At(LevelScene.Add<Door>(d, ("front", LevelScene.Child(d, "Front", Vector3.zero).AddComponent<SpriteRenderer>()),
			("sprites", new[] { Sprite.Create("off"), Sprite.Create("on") })), x);
	}

	static void Follow(LevelScene l)
	{
		LevelScene.Add<CameraFollow>(l.camera, ("max", new Vector2(100, 100)), ("min", new Vector2(-100, -100)));
	}

	/// <summary>The girl walks to x and presses Use.</summary>
	static void UseAt(LevelScene l, float x)
	{
		l.player1.transform.position = new Vector3(x, 0, 0);
		EngineHost.Frame();
		EngineHost.Tap(KeyCode.E);
	}

	/// <summary>The girl opens the keypad at the stand and types each try, then Enter.</summary>
	static void Code(LevelScene l, Stand s, string code)
	{
		UseAt(l, s.transform.position.x);
		foreach (char c in code) EngineHost.Tap(KeyCode.Alpha0 + (c - '0'));
		EngineHost.Tap(KeyCode.Return);
		EngineHost.Run(1.1f);
	}

	static Rigidbody2D Body(string name, float x, float y = 0)
	{
		Rigidbody2D b = new GameObject(name, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource)).rigidbody2D;
		b.transform.position = new Vector3(x, y, 0);
		return b;
	}

	[Fact]
	public void J24_Level102_BallsStopAtTheWallSkittleFallsRocketBeatsTheDrumCode557OpensTheDoor()
	{
		Rigidbody2D ball = null, skittle = null;
		Animator drum = null;
		Door door = null;
		Stand stand = null;
		var level = new LevelScene(l =>
		{
			ball = Body("Ball", 12);
			LevelScene.Add<Level102Balls>(new GameObject("Balls"), ("Balls", new[] { ball.transform }));
			skittle = Body("Skittle", 40);
			skittle.fixedAngle = true;
			skittle.audio.clip = AudioClip.Create("fall", 1);
			skittle.gameObject.AddComponent<Level102Skittle>();
			GameObject set = new GameObject("BootDrum");
			drum = LevelScene.Child(set, "Drum", Vector3.zero).AddComponent<Animator>();
			LevelScene.Add<JumpOn>(drum.gameObject, ("anim", drum), ("boom", AudioClip.Create("boom", 1)));
			LevelScene.Child(set, "Boot", Vector3.zero).AddComponent<Level102Boot>();
			door = MakeDoor(70);
			stand = MakeStand(-20, door.gameObject, "557");
		});
		ball.velocity = new Vector2(-6, 0);
		skittle.velocity = new Vector2(6, 0);
		EngineHost.Run(1);
		Assert.Equal(9.24f, ball.transform.position.x, 2);
		Assert.Equal(Vector2.zero, ball.velocity);
		Assert.False(skittle.fixedAngle);
		EngineHost.Run(1);
		Assert.Equal(Vector2.zero, skittle.velocity);
		Assert.InRange(skittle.transform.position.x, 47f, 47.2f);
		skittle.transform.eulerAngles = new Vector3(0, 0, 260);
		EngineHost.Frame();
		Assert.True(skittle.audio.isPlaying);

		GameObject boot = drum.transform.parent.Find("Boot").gameObject;
		boot.SendMessage("OnTriggerEnter2D", Body("Rocket", 0).GetComponent<Collider2D>());
		Assert.False(drum.IsTriggered("Use"));
		GameObject rocket = (GameObject)Object.Instantiate(LevelScene.Prefab("Rocket", typeof(BoxCollider2D)));
		boot.SendMessage("OnTriggerEnter2D", rocket.collider2D);
		Assert.True(drum.IsTriggered("Use"));

		Code(level, stand, "986");
		Assert.True(door.onDuty);
		Code(level, stand, "557");
		Assert.False(door.onDuty);
		Assert.Empty(EngineHost.errors);
	}

	static Lift MakeLift(float x, float max)
	{
		return At(LevelScene.Add<Lift>(new GameObject("Lift", typeof(AudioSource)), ("Speed", 4f), ("maxDistance", max)), x);
	}

	[Fact]
	public void J25_Level103_TheStandArrowShowsTheLiftsWayAndTheCreakSoundsOnItsEvent()
	{
		Lift lift = null;
		SpriteRenderer arrow = null;
		AudioSource creak = null;
		Sprite[] arrows = { Sprite.Create("still"), Sprite.Create("up"), Sprite.Create("down") };
		var level = new LevelScene(l =>
		{
			lift = MakeLift(10, 2);
			GameObject s = MakeStand(0, lift.gameObject).gameObject;
			arrow = LevelScene.Add<Level103StandArrow>(s, ("Sprites", arrows), ("Lift", lift)).GetComponent<SpriteRenderer>();
			creak = new GameObject("Creak", typeof(AudioSource)).audio;
			creak.clip = AudioClip.Create("creak", 1);
			LevelScene.Add<Level103Creak>(creak.gameObject, ("AudioSource", creak));
		}, "Level103");
		UseAt(level, 6);
		EngineHost.Frame();
		Assert.False(lift.liftMoving);
		Assert.Equal(arrows[0], arrow.sprite);

		UseAt(level, 1);
		EngineHost.Frame();
		Assert.Equal(arrows[1], arrow.sprite);
		EngineHost.Run(1);
		Assert.Equal(2f, lift.transform.localPosition.y);
		Assert.Equal(arrows[0], arrow.sprite);
		UseAt(level, 1);
		EngineHost.Frame();
		Assert.Equal(arrows[2], arrow.sprite);

		creak.gameObject.SendMessage("Sounds");
		Assert.True(creak.isPlaying);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J26_Level104_PowerAndChannelsWorkTheTvCablePullsInAndDiesCode467OpensTheDoor()
	{
		SpriteRenderer tv = null;
		Sprite[] pictures = { Sprite.Create("off"), Sprite.Create("c1"), Sprite.Create("c2"), Sprite.Create("c3") };
		ParticleSystem waves = null;
		Cable cable = null;
		Blind blind = null;
		Door door = null;
		Stand codeStand = null;
		var level = new LevelScene(l =>
		{
			Follow(l);
			GameObject t = new GameObject("Tv", typeof(SpriteRenderer), typeof(AudioSource));
			tv = t.GetComponent<SpriteRenderer>();
			tv.sprite = pictures[0];
			t.audio.loop = true;
			t.audio.clip = AudioClip.Create("noise", 1);
			LevelScene.Add<Sound2D>(t, ("workDistance", 5f), ("echoDistance", 5f), ("maxVolume", 0.8f)).enabled = false;
			Level104Tv tvScript = LevelScene.Add<Level104Tv>(t, ("Sprites", pictures));
			waves = new GameObject("Waves").AddComponent<ParticleSystem>();
			waves.Stop();
			Stand power = MakeStand(3, null);
			power.useObject = power.gameObject;
			LevelScene.Add<Level104StandElectric>(power.gameObject, ("Level104Tv", tvScript), ("Antenna", new GameObject("Antenna").AddComponent<Animator>()),
				("Waves", waves), ("Sprites", new[] { Sprite.Create("off"), Sprite.Create("on") }));
			Stand number = MakeStand(20, null);
			number.useObject = number.gameObject;
			LevelScene.Add<Level104StandNumber>(number.gameObject, ("Level104Tv", tvScript), ("Sprites", new Sprite[3]));
			cable = LevelScene.Add<Cable>(new GameObject("Cable", typeof(BoxCollider2D)), ("HP", 2));
			MakeCutout(40, LevelScene.Add<CableController>(new GameObject("CableController"), ("Cable", cable)).gameObject);
			GameObject b = Body("Blind", 45).gameObject;
			b.tag = "Enemy";
			LevelScene.Child(b, "frontCheck", Vector3.zero);
			LevelScene.Child(b, "groundCheck", Vector3.zero);
			LevelScene.Child(b, "Body", Vector3.zero).AddComponent<Animator>();
			GameObject hb = LevelScene.Child(b, "HealthBar", Vector3.up);
			LevelScene.Add<EnemyHealthBar>(hb, ("bar", LevelScene.Child(hb, "Bar", Vector3.zero).transform));
			blind = LevelScene.Add<Blind>(b, ("bulldozer", new GameObject("Bulldozer")), ("electricityBall", b.AddComponent<ParticleSystem>()),
				("blindHit", new[] { AudioClip.Create("hit", 1) }));
			door = MakeDoor(70);
			codeStand = MakeStand(-20, door.gameObject, "467");
		}, "Level104");
		UseAt(level, 20);
		Assert.Equal(pictures[0], tv.sprite);
		UseAt(level, 3);
		Assert.Equal(pictures[2], tv.sprite);
		Assert.True(waves.isPlaying);
		level.player1.transform.position = new Vector3(8, 0, 0);
		EngineHost.Frames(2);
		Assert.Equal(0.32f, tv.audio.volume, 3);
		Assert.True(tv.audio.isPlaying);
		UseAt(level, 20);
		Assert.Equal(pictures[3], tv.sprite);
		UseAt(level, 3);
		Assert.Equal(pictures[0], tv.sprite);
		Assert.False(waves.isPlaying);
		Assert.Equal(0f, tv.audio.volume);

		UseAt(level, 40);
		Assert.False(cable.gameObject.activeSelf);
		EngineHost.Run(0.8f);
		UseAt(level, 40);
		Assert.True(cable.gameObject.activeSelf);
		cable.gameObject.SendMessage("OnTriggerEnter2D", blind.collider2D);
		Assert.Equal(1, cable.HP);
		Assert.True(blind.GetComponentInChildren<Animator>().IsTriggered("Light"));
		cable.gameObject.SendMessage("OnTriggerEnter2D", blind.collider2D);
		Assert.True(cable.dead);
		Assert.False(cable.gameObject.activeSelf);
		EngineHost.Run(0.8f);
		UseAt(level, 40);
		Assert.False(cable.gameObject.activeSelf);
		Transform bar = blind.transform.Find("HealthBar");
		blind.HP = 3;
		blind.startHP = 3;
		blind.Hurt();
		blind.Flip();
		EngineHost.Frame();
		Assert.Equal(-1f, bar.localScale.x);
		Assert.Equal(2f / 3, bar.Find("Bar").localScale.x, 3);

		Code(level, codeStand, "476");
		Assert.True(door.onDuty);
		Code(level, codeStand, "467");
		Assert.False(door.onDuty);
		Assert.Empty(EngineHost.errors);
	}

	static GameObject[] Animated(int n)
	{
		GameObject[] a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = new GameObject("Ball" + i, typeof(Animation));
		return a;
	}

	[Fact]
	public void J27_Level105_CeilingButtonTableCapsuleAndTubesDiceLimitsCode6712RaisesTheTube()
	{
		SpriteRenderer table = null, button = null;
		Sprite[] tables = { Sprite.Create("t0"), Sprite.Create("t1"), Sprite.Create("t2") };
		GameObject[] capsuleBalls = Animated(0), tubeBalls = capsuleBalls;
		Rigidbody2D dice1 = null, dice2 = null;
		GameObject obstacle = null;
		Animator tube2 = null;
		Stand codeStand = null;
		var level = new LevelScene(l =>
		{
			Follow(l);
			table = new GameObject("Table").AddComponent<SpriteRenderer>();
			button = LevelScene.Add<Level105ButtonCeiling>(new GameObject("Button", typeof(SpriteRenderer), typeof(AudioSource)), ("TableSprites", tables),
				("TableSpriteRenderer", table), ("ButtonSprites", new[] { Sprite.Create("up"), Sprite.Create("down") })).GetComponent<SpriteRenderer>();
			MakeCutout(10, LevelScene.Add<Level105Capsule>(new GameObject("Capsule", typeof(AudioSource)), ("capsuleBall", capsuleBalls = Animated(4))).gameObject);
			MakeCutout(20, LevelScene.Add<Level105Tube1>(new GameObject("Tube1", typeof(AudioSource)), ("TubeBall", tubeBalls = Animated(3))).gameObject);
			dice1 = Body("Dice1", -10);
			dice2 = Body("Dice2", 20);
			obstacle = new GameObject("Obstacle2");
			LevelScene.Add<Level105Controller>(new GameObject("Controller"), ("dice1", dice1.gameObject), ("dice2", dice2.gameObject),
				("obstacle2", obstacle), ("lift", MakeLift(60, 2)));
			tube2 = new GameObject("Tube2", typeof(AudioSource), typeof(Level105Tube2)).AddComponent<Animator>();
			GameObject action = At(LevelScene.Add<CameraAction>(new GameObject("CameraAction"), ("useObject", tube2.gameObject)), -40).gameObject;
			codeStand = MakeStand(-20, action, "6712");
		}, "Level105");
		EngineHost.Frame();
		button.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(dice1.collider2D));
		Assert.Null(table.sprite);
		button.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(level.player1.collider2D));
		Assert.Equal(tables[0], table.sprite);
		EngineHost.Run(0.2f);
		button.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(level.player1.collider2D));
		Assert.Equal(tables[1], table.sprite);

		UseAt(level, 10);
		EngineHost.Run(0.4f);
		Assert.True(capsuleBalls[0].animation.isPlaying);
		Assert.False(capsuleBalls[3].animation.isPlaying);
		UseAt(level, 20);
		EngineHost.Run(1.5f);
		Assert.All(capsuleBalls, b => Assert.True(b.animation.isPlaying));
		Assert.All(tubeBalls, b => Assert.True(b.animation.isPlaying));

		dice1.velocity = new Vector2(6, 0);
		dice2.velocity = new Vector2(6, 0);
		EngineHost.Run(1);
		Assert.False(obstacle.activeSelf);
		Assert.Equal(-6.54f, dice1.transform.position.x, 2);
		Assert.Equal(23.74f, dice2.transform.position.x, 2);
		dice1.velocity = new Vector2(-30, 0);
		EngineHost.Run(0.6f);
		dice1.velocity = new Vector2(10, 0);
		EngineHost.Run(0.5f);
		Assert.Equal(-21.82f, dice1.transform.position.x, 2);

		Code(level, codeStand, "6721");
		EngineHost.Run(1);
		Assert.False(tube2.IsTriggered("Up"));
		Code(level, codeStand, "6712");
		EngineHost.Run(1);
		Assert.True(tube2.IsTriggered("Up"));
		Assert.Empty(EngineHost.errors);
	}
}
