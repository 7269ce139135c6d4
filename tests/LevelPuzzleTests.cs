/*
 * Plays the puzzles of Levels 102 to 105 on hand-built scenes. These include rolling bodies that
 * stop at set places, a boot and drum, stands that work lifts or take codes, a TV with power and
 * channel stands, a cable that a Blind enemy wears down, and a ceiling button, capsule and dice.
 * The helpers place objects on the x axis at y 0. UseAt and Code drive the player the same way
 * each time: move, run a frame, tap E, then for a code tap the digits and Return and wait 1.1 s.
 * Each code check shows a wrong code leaving its target alone before the right one works it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPuzzleTests : EngineTest
{
	/// <summary>
	/// Puts the component's object at (x, 0, 0) and returns the same component, so it can wrap a
	/// creating call.
	/// </summary>
	static T At<T>(T c, float x) where T : Component
	{
		c.transform.position = new Vector3(x, 0, 0);
		return c;
	}

	/// <summary>
	/// A code turns on keyPadMode and sets the answer; with no use object given, the stand targets
	/// its own object.
	/// </summary>
	static Stand MakeStand(float x, GameObject use, string code = null)
	{
		Stand s = At(LevelScene.Add<Stand>(new GameObject("Stand", typeof(SpriteRenderer), typeof(AudioSource)),
			("keyPadMode", code != null), ("Colors", new Sprite[0])), x);
		s.keyPadAnswer = code;
		s.useObject = use != null ? use : s.gameObject;
		return s;
	}

	static void MakeCutout(float x, Component use)
	{
		At(LevelScene.Add<Cutout>(new GameObject("Cutout", typeof(Animator), typeof(AudioSource)), ("useObject", use.gameObject), ("ObjectsOn", new GameObject[0])), x);
	}

	/// <summary>
	/// Every lift made here has Speed 4 and maxDistance 2.
	/// </summary>
	static Lift MakeLift(float x)
	{
		return At(LevelScene.Add<Lift>(new GameObject("Lift", typeof(AudioSource)), ("Speed", 4f), ("maxDistance", 2f)), x);
	}

	static Rigidbody2D Body(string name, float x)
	{
		return At(new GameObject(name, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource)).rigidbody2D, x);
	}

	static Sprite[] Sprites(int n)
	{
		return Enumerable.Range(0, n).Select(i => Sprite.Create("s" + i)).ToArray();
	}

	/// <summary>
	/// Sets CameraFollow's private max and min to 100 and -100 on both axes.
	/// </summary>
	static void Follow(LevelScene l)
	{
		EngineHost.SetField(l.camera.GetComponent<CameraFollow>(), "max", new Vector2(100, 100));
		EngineHost.SetField(l.camera.GetComponent<CameraFollow>(), "min", new Vector2(-100, -100));
	}

	/// <summary>
	/// The frame between the move and the E tap lets the scene update with the player at the new
	/// place before the use.
	/// </summary>
	static void UseAt(LevelScene l, float x)
	{
		l.player1.transform.position = new Vector3(x, 0, 0);
		EngineHost.Frame();
		EngineHost.Tap(KeyCode.E);
	}

	static void Code(LevelScene l, Stand s, string code)
	{
		UseAt(l, s.transform.position.x);
		// The digit keys are consecutive codes: '5' - '0' is 5, so KeyCode.Alpha0 + 5 is Alpha5.
		foreach (char c in code) EngineHost.Tap(KeyCode.Alpha0 + (c - '0'));
		EngineHost.Tap(KeyCode.Return);
		EngineHost.Run(1.1f);
	}

	[Fact]
	public void J24_Level102_BallsSkittleBootDrumCode557()
	{
		Rigidbody2D ball = null, skittle = null;
		Animator drum = null;
		Lift lift = null;
		Stand stand = null;
		var level = new LevelScene(l =>
		{
			ball = Body("Ball", 12);
			LevelScene.Add<Level102Balls>(new GameObject("Balls"), ("Balls", new[] { ball.transform }));
			skittle = Body("Skittle", 40);
			skittle.fixedAngle = true;
			skittle.gameObject.AddComponent<Level102Skittle>();
			GameObject set = new GameObject("BootDrum");
			drum = LevelScene.Child(set, "Drum", Vector3.zero).AddComponent<Animator>();
			LevelScene.Add<JumpOn>(drum.gameObject, ("anim", drum), ("boom", AudioClip.Create("boom", 1)));
			LevelScene.Child(set, "Boot", Vector3.zero).AddComponent<Level102Boot>();
			stand = MakeStand(-20, (lift = MakeLift(70)).gameObject, "557");
		});
		// Within a second, the ball rolling left from 12 is stopped at 9.24 and the skittle no
		// longer has a fixed angle; after another second the skittle rests between 47 and 47.2.
		ball.velocity = new Vector2(-6, 0);
		skittle.velocity = new Vector2(6, 0);
		EngineHost.Run(1);
		Assert.Equal(9.24f, ball.transform.position.x, 2);
		Assert.Equal(Vector2.zero, ball.velocity);
		Assert.False(skittle.fixedAngle);
		EngineHost.Run(1);
		Assert.Equal(Vector2.zero, skittle.velocity);
		Assert.InRange(skittle.transform.position.x, 47f, 47.2f);

		GameObject boot = drum.transform.parent.Find("Boot").gameObject;
		// A fresh body named Rocket does not trigger the drum's Use, but a clone of the Rocket
		// prefab does.
		boot.SendMessage("OnTriggerEnter2D", Body("Rocket", 0).collider2D);
		Assert.False(drum.IsTriggered("Use"));
		boot.SendMessage("OnTriggerEnter2D", ((GameObject)Object.Instantiate(LevelScene.Prefab("Rocket", typeof(BoxCollider2D)))).collider2D);
		Assert.True(drum.IsTriggered("Use"));

		// The wrong code 986 leaves the lift at x 70 still; 557 starts it.
		Code(level, stand, "986");
		Assert.False(lift.liftMoving);
		Code(level, stand, "557");
		Assert.True(lift.liftMoving);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J25_Level103_TheStandArrowShowsTheLiftsWay()
	{
		Lift lift = null;
		SpriteRenderer arrow = null;
		Sprite[] arrows = Sprites(3);
		var level = new LevelScene(l =>
		{
			lift = MakeLift(10);
			arrow = LevelScene.Add<Level103StandArrow>(MakeStand(0, lift.gameObject).gameObject, ("Sprites", arrows), ("Lift", lift)).GetComponent<SpriteRenderer>();
		}, "Level103");
		// Used from x 6, the stand does nothing and shows arrow 0. From x 1 it shows arrow 1 while
		// the lift moves, arrow 0 again once the lift is at local y 2, and arrow 2 on the next
		// use.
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
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J26_Level104_TvPowerChannelsCableCode467()
	{
		SpriteRenderer tv = null;
		Sprite[] pictures = Sprites(4);
		ParticleSystem waves = null;
		Cable cable = null;
		Blind blind = null;
		Lift lift = null;
		Stand codeStand = null;
		var level = new LevelScene(l =>
		{
			Follow(l);
			tv = new GameObject("Tv", typeof(AudioSource)).AddComponent<SpriteRenderer>();
			tv.sprite = pictures[0];
			// The Sound2D is added disabled and Waves doesn't play on awake, so sound and waves
			// both start off.
			LevelScene.Add<Sound2D>(tv.gameObject, ("workDistance", 5f), ("echoDistance", 5f), ("maxVolume", 0.8f)).enabled = false;
			Level104Tv tvScript = LevelScene.Add<Level104Tv>(tv.gameObject, ("Sprites", pictures));
			(waves = new GameObject("Waves").AddComponent<ParticleSystem>()).playOnAwake = false;
			LevelScene.Add<Level104StandElectric>(MakeStand(3, null).gameObject, ("Level104Tv", tvScript), ("Antenna", new GameObject("Antenna").AddComponent<Animator>()),
				("Waves", waves), ("Sprites", new Sprite[2]));
			LevelScene.Add<Level104StandNumber>(MakeStand(20, null).gameObject, ("Level104Tv", tvScript), ("Sprites", new Sprite[3]));
			cable = LevelScene.Add<Cable>(new GameObject("Cable", typeof(BoxCollider2D)), ("HP", 2));
			MakeCutout(40, LevelScene.Add<CableController>(new GameObject("CableController"), ("Cable", cable)));
			GameObject b = Body("Blind", 45).gameObject;
			b.tag = "Enemy";
			LevelScene.Child(b, "frontCheck", Vector3.zero);
			LevelScene.Child(b, "groundCheck", Vector3.zero);
			LevelScene.Child(b, "Body", Vector3.zero).AddComponent<Animator>();
			blind = LevelScene.Add<Blind>(b, ("bulldozer", new GameObject("Bulldozer")), ("electricityBall", b.AddComponent<ParticleSystem>()),
				("blindHit", new[] { AudioClip.Create("hit", 1) }));
			codeStand = MakeStand(-20, (lift = MakeLift(70)).gameObject, "467");
		}, "Level104");
		// Before power, the number stand changes nothing; the power stand then shows picture 2 and
		// starts the waves.
		Assert.False(waves.isPlaying);
		UseAt(level, 20);
		Assert.Equal(pictures[0], tv.sprite);
		UseAt(level, 3);
		Assert.Equal(pictures[2], tv.sprite);
		Assert.True(waves.isPlaying);
		level.player1.transform.position = new Vector3(8, 0, 0);
		EngineHost.Frames(2);
		// At x 8, which is 3 beyond the workDistance of 5, the volume read two frames later is
		// 0.32 of the 0.8 maximum.
		Assert.Equal(0.32f, tv.audio.volume, 3);
		// With power on, the number stand moves to picture 3; turning power off returns to picture
		// 0, stops the waves and silences the TV.
		UseAt(level, 20);
		Assert.Equal(pictures[3], tv.sprite);
		UseAt(level, 3);
		Assert.Equal(pictures[0], tv.sprite);
		Assert.False(waves.isPlaying);
		Assert.Equal(0f, tv.audio.volume);

		// The cutout at x 40 hides the cable and, 0.8 s later, shows it again. Each Blind touch
		// costs 1 of the 2 HP and sends Light to the Blind's body Animator. A dead cable stays
		// hidden when the cutout is used again.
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

		// The wrong code 476 leaves the lift still; 467 starts it.
		Code(level, codeStand, "476");
		Assert.False(lift.liftMoving);
		Code(level, codeStand, "467");
		Assert.True(lift.liftMoving);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J27_Level105_CeilingButtonCapsuleDiceCode6712()
	{
		SpriteRenderer table = null;
		GameObject button = null, obstacle = null;
		Sprite[] tables = Sprites(3);
		GameObject[] balls = new GameObject[4];
		Rigidbody2D dice1 = null, dice2 = null;
		Animator tube2 = null;
		Stand codeStand = null;
		var level = new LevelScene(l =>
		{
			Follow(l);
			table = new GameObject("Table").AddComponent<SpriteRenderer>();
			button = LevelScene.Add<Level105ButtonCeiling>(new GameObject("Button", typeof(SpriteRenderer), typeof(AudioSource)), ("TableSprites", tables),
				("TableSpriteRenderer", table), ("ButtonSprites", new Sprite[2])).gameObject;
			for (int i = 0; i < 4; i++) balls[i] = new GameObject("Ball", typeof(Animation));
			MakeCutout(10, LevelScene.Add<Level105Capsule>(new GameObject("Capsule", typeof(AudioSource)), ("capsuleBall", balls)));
			dice1 = Body("Dice1", -10);
			dice2 = Body("Dice2", 20);
			LevelScene.Add<Level105Controller>(new GameObject("Controller"), ("dice1", dice1.gameObject), ("dice2", dice2.gameObject),
				("obstacle2", obstacle = new GameObject("Obstacle2")), ("lift", MakeLift(60)));
			tube2 = new GameObject("Tube2", typeof(AudioSource), typeof(Level105Tube2)).AddComponent<Animator>();
			codeStand = MakeStand(-20, LevelScene.Add<CameraAction>(new GameObject("CameraAction"), ("useObject", tube2.gameObject)).gameObject, "6712");
		}, "Level105");
		EngineHost.Frame();
		// A hit from the dice leaves the table with no sprite; the player's first hit shows table
		// 0, and another hit 0.2 s later shows table 1.
		button.SendMessage("OnCollisionEnter2D", new Collision2D(dice1.collider2D));
		Assert.Null(table.sprite);
		button.SendMessage("OnCollisionEnter2D", new Collision2D(level.player1.collider2D));
		Assert.Equal(tables[0], table.sprite);
		EngineHost.Run(0.2f);
		button.SendMessage("OnCollisionEnter2D", new Collision2D(level.player1.collider2D));
		Assert.Equal(tables[1], table.sprite);

		// The capsule's four balls start in turn: at 0.4 s only the first plays, and 1.1 s later
		// all four do.
		UseAt(level, 10);
		EngineHost.Run(0.4f);
		Assert.True(balls[0].animation.isPlaying);
		Assert.False(balls[3].animation.isPlaying);
		EngineHost.Run(1.1f);
		Assert.All(balls, b => Assert.True(b.animation.isPlaying));

		// Both dice sent right at 6 for a second clear obstacle2 and leave dice1 at -6.54; then
		// -30 for 0.6 s and 10 for 0.5 s bring it to -21.82.
		dice1.velocity = dice2.velocity = new Vector2(6, 0);
		EngineHost.Run(1);
		Assert.False(obstacle.activeSelf);
		Assert.Equal(-6.54f, dice1.transform.position.x, 2);
		dice1.velocity = new Vector2(-30, 0);
		EngineHost.Run(0.6f);
		dice1.velocity = new Vector2(10, 0);
		EngineHost.Run(0.5f);
		Assert.Equal(-21.82f, dice1.transform.position.x, 2);

		// The stand's use object is a CameraAction whose own use object is tube2; 6721 leaves the
		// tube alone, and 6712 sends it Up.
		Code(level, codeStand, "6721");
		EngineHost.Run(1);
		Assert.False(tube2.IsTriggered("Up"));
		Code(level, codeStand, "6712");
		EngineHost.Run(1);
		Assert.True(tube2.IsTriggered("Up"));
		Assert.Empty(EngineHost.errors);
	}
}
