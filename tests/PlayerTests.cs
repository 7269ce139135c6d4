/*
 * Tests the player's walking, jumping, HUD, health, ghost switch, bombs, rockets, pickups and
 * enemy touches, each in a level scene built in code. Each test builds a LevelScene, often with a
 * lambda that adds its own objects, and lets it start for a frame or two. It then drives keys and
 * time through EngineHost and asserts on the state of the player, the panel and the enemies. The
 * static helpers build ground, a Blind enemy and particle children, deliver trigger hits by
 * message and find live objects by name. Most tests finish by requiring that EngineHost logged no
 * errors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using L = LevelScene;

public class PlayerTests : EngineTest
{
	/// <summary>
	/// Builds a 40-wide, 0.5-high BoxCollider2D on the "Ground" layer at pos; J09 later deactivates
	/// it to show that a jump needs ground beneath the player.
	/// </summary>
	static GameObject Ground(Vector3 pos)
	{
		GameObject g = new GameObject("Ground", typeof(BoxCollider2D));
		g.layer = LayerMask.NameToLayer("Ground");
		g.transform.position = pos;
		g.GetComponent<BoxCollider2D>().size = new Vector2(40, 0.5f);
		return g;
	}

	/// <summary>A Blind enemy with its parts, as the level's prefab holds it.</summary>
	static GameObject Blind(Vector3 pos)
	{
		// The enemy is tagged "Enemy" and gets check children offset from its centre: frontCheck
		// 0.6 to the left and groundCheck 1.1 below.
		GameObject b = new GameObject("Blind", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
		b.tag = "Enemy";
		b.transform.position = pos;
		L.Child(b, "frontCheck", new Vector3(-0.6f, 0, 0));
		L.Child(b, "groundCheck", new Vector3(0, -1.1f, 0));
		L.Child(b, "Body", Vector3.zero).AddComponent<Animator>();
		// The named pairs give the Blind its head renderer, two head sprites, sprinter and
		// bulldozer children, two particle systems and one hit clip, all created as children of b.
		L.Add<Blind>(b, ("head", L.Child(b, "Head", Vector3.zero).AddComponent<SpriteRenderer>()),
			("heads", new[] { Sprite.Create("alive"), Sprite.Create("dead") }),
			("sprinter", L.Child(b, "Sprinter", Vector3.zero)), ("bulldozer", L.Child(b, "Bulldozer", Vector3.zero)),
			("electricityBall", Particles(b, "Ball")), ("flame", Particles(b, "Flame")),
			("blindHit", new[] { AudioClip.Create("hit", 0.2f) }));
		return b;
	}

	/// <summary>
	/// Adds a ParticleSystem on a new child at the parent's origin and returns it, for the Blind's
	/// particle fields.
	/// </summary>
	static ParticleSystem Particles(GameObject parent, string name)
	{
		return L.Child(parent, name, Vector3.zero).AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// Delivers a hit by sending OnTriggerEnter2D with the target's collider straight to the
	/// rocket, so no physics contact is needed.
	/// </summary>
	static void Hit(GameObject rocket, GameObject target)
	{
		rocket.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
	}

	/// <summary>
	/// Returns the game objects of all Transforms found whose name matches exactly; clones carry a
	/// "(Clone)" suffix, so callers pass names like "Bomb(Clone)".
	/// </summary>
	static GameObject[] Live(string name)
	{
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray();
	}

	[Fact]
	public void J09_WalkAndJumpOnTheGround()
	{
		// The ground is captured from the setup lambda so that the test can deactivate it later.
		GameObject ground = null;
		var level = new L(l => ground = Ground(new Vector3(0, -1, 0)));
		Rigidbody2D body = level.player1.rigidbody2D;
		// Two frames let the scene start before any input arrives.
		EngineHost.Frames(2);

		EngineHost.Press(KeyCode.D);
		// After four frames with D held, x velocity lies between 1.5 and 2.5, so speed builds over
		// several frames; after 0.3 s more it has reached 4.
		EngineHost.Frames(4);
		Assert.InRange(body.velocity.x, 1.5f, 2.5f);
		EngineHost.Run(0.3f);
		Assert.Equal(4f, body.velocity.x, 3);
		EngineHost.Release(KeyCode.D);
		EngineHost.Press(KeyCode.A);
		// Holding A for 0.3 s reverses the velocity to -4 and turns the player to face left.
		EngineHost.Run(0.3f);
		EngineHost.Release(KeyCode.A);
		Assert.Equal(-4f, body.velocity.x, 3);
		Assert.False(level.player1.GetComponent<PlayerControl>().facingRight);

		// While blockInputs is set, a W tap and a held D change nothing: x velocity stays at -4
		// and y velocity at 0.
		BlockInputs.blockInputs = true;
		EngineHost.Tap(KeyCode.W);
		EngineHost.Press(KeyCode.D);
		EngineHost.Run(0.2f);
		Assert.Equal(-4f, body.velocity.x, 3);
		Assert.Equal(0f, body.velocity.y);
		EngineHost.Release(KeyCode.D);

		BlockInputs.blockInputs = false;
		EngineHost.Frames(2);
		// With input free again and the player on the ground, a W tap gives an upward speed above
		// 10 within two frames.
		EngineHost.Tap(KeyCode.W);
		EngineHost.Frames(2);
		Assert.True(body.velocity.y > 10);
		// With the ground deactivated and the velocity reset, the same W tap leaves y velocity at
		// 0.
		ground.SetActive(false);
		body.velocity = Vector2.zero;
		EngineHost.Frames(2);
		EngineHost.Tap(KeyCode.W);
		EngineHost.Frames(2);
		Assert.Equal(0f, body.velocity.y);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J10_HudShowsHealthBombsKillsAndClock()
	{
		var level = new L();
		// killsMax 12 and scoreKills 3 show as "3/12", and 62 s of play show as "01:02".
		level.panel.killsMax = 12;
		EngineHost.Run(62);
		level.panel.GetComponent<ScorePanel>().scoreKills = 3;
		// Health 4 selects healthSprites[4], so the HUD picks its sprite by using the hit points
		// as the index.
		level.player1.GetComponent<PlayerHealth>().health = 4;
		EngineHost.Frame();
		Assert.Same(level.healthSprites[4], level.uiHealth.sprite);
		Assert.Equal("3", level.uiBombs.text);
		Assert.Equal("3/12", level.uiKills.text);
		Assert.Equal("01:02", level.uiTime.text);

		// A level with no ghost keeps its HUD.
		level.panel.player2 = null;
		level.player1.GetComponent<PlayerHealth>().health = 2;
		EngineHost.Frame();
		Assert.Same(level.healthSprites[2], level.uiHealth.sprite);
	}

	[Fact]
	public void J12_HealthAtZeroRebornsAtTheCheckpointOrOpensTheDeathPanel()
	{
		// The checkpoint is active and assigned to the panel before the first frame.
		Checkpoint checkpoint = null;
		var level = new L(l =>
		{
			checkpoint = new GameObject("Checkpoint").AddComponent<Checkpoint>();
			checkpoint.checkpointActive = true;
			l.panel.Checkpoint = checkpoint;
		});
		PlayerHealth health = level.player1.GetComponent<PlayerHealth>();
		// rocket is a template; each hit below uses its own Instantiate copy.
		GameObject rocket = L.Explosive<Rocket>("Rocket");
		EngineHost.Frames(2);

		// With health 1 and an active checkpoint, an enemy rocket hit returns the player to full
		// health 5 within a second, and the pause panel stays hidden.
		health.health = 1;
		Rocket r = ((GameObject)Object.Instantiate(rocket)).GetComponent<Rocket>();
		r.enemy = true;
		Hit(r.gameObject, level.player1);
		EngineHost.Run(1);
		Assert.Equal(5, health.health);
		Assert.False(level.uiPauser.activeSelf);

		// With the checkpoint inactive, the same hit drops health to 0 at once; a second later the
		// death panel shows, input is blocked and the camera stops following.
		checkpoint.checkpointActive = false;
		health.health = 1;
		Hit(Object.Instantiate(rocket) as GameObject, level.player1);
		Assert.Equal(0, health.health);
		EngineHost.Run(1);
		Assert.True(level.uiPauser.activeSelf);
		Assert.True(BlockInputs.blockInputs);
		Assert.False(level.camera.GetComponent<CameraFollow>().enabled);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J13_GhostSwitchesAndGirlOnlyStandRefusesIt()
	{
		// info is captured so the test can read its private "on" flag after the refused use.
		InfoText info = null;
		AudioClip refused = AudioClip.Create("girlOnlyFalse", 0.3f);
		var level = new L(l =>
		{
			GameObject text = new GameObject("InfoText", typeof(Text), typeof(Shadow));
			info = text.AddComponent<InfoText>();
			GameObject s = new GameObject("Stand", typeof(SpriteRenderer), typeof(AudioSource));
			s.transform.position = new Vector3(1, 0, 0);
			// A girl-only stand at x=1 with no colour sprites; its useObject is an empty object
			// named "Nothing".
			L.Add<Stand>(s, ("girlOnly", true), ("InfoText", info), ("girlOnlyFalse", refused), ("Colors", new Sprite[0]))
				.useObject = new GameObject("Nothing");
		});
		// The player stands at x=2, one unit from the stand.
		level.player1.transform.position = new Vector3(2, 0, 0);
		EngineHost.Frames(2);

		// G brings out the ghost at the girl's position, makes it the panel's active player and
		// retags the girl "Body".
		EngineHost.Tap(KeyCode.G);
		EngineHost.Frames(2);
		Assert.True(level.player2.activeSelf);
		Assert.Equal(level.player1.transform.position, level.player2.transform.position);
		Assert.Same(level.player2.transform, level.panel.activePlayerTransform);
		Assert.Equal("Body", level.player1.tag);

		// E beside the girl-only stand while the ghost is out plays the refusal clip and turns the
		// info text on.
		EngineHost.Tap(KeyCode.E);
		Assert.Contains(refused, AudioSource.clipsPlayedAtPoint);
		Assert.True(EngineHost.GetField<bool>(info, "on"));

		// One G tap hides the ghost without an explosion; the next tap, followed by PreTransform,
		// leaves one GhostExplosion, makes the girl "Player" again and restores her as the active
		// player.
		EngineHost.Tap(KeyCode.G);
		Assert.False(level.player2.activeSelf);
		Assert.Empty(Live("GhostExplosion(Clone)"));
		EngineHost.Tap(KeyCode.G);
		level.player1.GetComponent<GhostButton>().PreTransform();
		EngineHost.Frames(2);
		Assert.False(level.player2.activeSelf);
		Assert.Equal("Player", level.player1.tag);
		Assert.Single(Live("GhostExplosion(Clone)"));
		Assert.Same(level.player1.transform, level.panel.activePlayerTransform);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J14_BombsAndDynamiteExplode()
	{
		Blind blind = null;
		KillTrigger hazard = null;
		var level = new L(l =>
		{
			// The Blind stands at x=-1, the hazard KillTrigger sits 20 units below, and the
			// spawner at (1,8,0) takes dynamite from a pool of two.
			blind = Blind(new Vector3(-1, 0, 0)).GetComponent<Blind>();
			new GameObject("KillTriggerMain").AddComponent<KillTriggerMain>();
			hazard = new GameObject("Hazard", typeof(BoxCollider2D)).AddComponent<KillTrigger>();
			hazard.transform.position = new Vector3(0, -20, 0);
			GameObject pool = new GameObject("DinamitePool");
			L.Add<DinamitePool>(pool, ("dinamite", L.Explosive<Dinamite>("Dinamite")), ("amount", 2));
			GameObject spawner = new GameObject("Spawner");
			spawner.transform.position = new Vector3(1, 8, 0);
			L.Add<DinamiteSpawner>(spawner, ("dinamitePool", pool), ("pointTrs", L.Child(spawner, "Point", Vector3.zero).transform));
		});
		BombDrop drop = level.player1.GetComponent<BombDrop>();
		EngineHost.Frames(2);

		// Single requires the spawner to have placed exactly one dynamite by the second frame.
		Dinamite dinamite = Object.FindObjectsOfType<Dinamite>().Single();
		Assert.Equal(new Vector3(1, 8, 0), dinamite.transform.position);
		// Entering the hazard deactivates the dynamite and leaves one Explosion clone.
		hazard.SendMessage("OnTriggerEnter2D", dinamite.GetComponent<Collider2D>());
		Assert.False(dinamite.gameObject.activeSelf);
		Assert.Single(Live("Explosion(Clone)"));

		// Two quick B taps lay only one bomb and leave bombCount at 2.
		EngineHost.Tap(KeyCode.B);
		EngineHost.Tap(KeyCode.B);
		Assert.Single(Live("Bomb(Clone)"));
		Assert.Equal(2, drop.bombCount);
		// Walking right for a second and then waiting 1.1 s lets the bomb go off: the Blind dies,
		// one kill is scored, the player keeps 5 health and the bomb is gone.
		EngineHost.Press(KeyCode.D);
		EngineHost.Run(1);
		EngineHost.Release(KeyCode.D);
		EngineHost.Run(1.1f);
		Assert.True(blind.dead);
		Assert.Equal(1, level.panel.GetComponent<ScorePanel>().scoreKills);
		Assert.Equal(5, level.player1.GetComponent<PlayerHealth>().health);
		Assert.Empty(Live("Bomb(Clone)"));

		// A bomb sent into the hazard is gone a frame later and clears bombLaid, leaving three
		// Explosion clones alive in this test.
		EngineHost.Tap(KeyCode.B);
		GameObject bomb = Live("Bomb(Clone)").Single();
		hazard.SendMessage("OnTriggerEnter2D", bomb.GetComponent<Collider2D>());
		EngineHost.Frame();
		Assert.Empty(Live("Bomb(Clone)"));
		Assert.False(drop.bombLaid);
		Assert.Equal(3, Live("Explosion(Clone)").Length);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J15_RocketsHurtTheGirlAndHerShotKills()
	{
		Tower tower = null;
		Transform bar = null;
		var level = new L(l =>
		{
			// The tower at x=-2 has a TowerGun that fires Rocket copies from a point 0.5 to its
			// right, and a health bar one unit above it.
			GameObject t = new GameObject("Tower", typeof(BoxCollider2D), typeof(AudioSource));
			t.tag = "Enemy";
			t.transform.position = new Vector3(-2, 0, 0);
			L.Child(t, "Body", Vector3.zero).AddComponent<Animator>();
			GameObject point = L.Child(t, "Point", new Vector3(0.5f, 0, 0));
			L.Add<TowerGun>(t, ("rocket", L.Explosive<Rocket>("Rocket").GetComponent<Rigidbody2D>()), ("point", point));
			tower = L.Add<Tower>(t, ("point", point.transform), ("topLimit", 5f), ("bottomLimit", -5f));
			GameObject barOver = L.Child(t, "HealthBar", Vector3.up);
			L.Add<EnemyHealthBar>(barOver, ("bar", bar = L.Child(barOver, "Bar", Vector3.zero).transform));
			// The pool holds one Blind prefab, which the spawner spawns on start at its spawnPos
			// child, x=3, facing left.
			L.Add<BlindPool>(new GameObject("BlindPool"), ("blind", EngineHost.Prefab(Blind(Vector3.zero))), ("amount", 1));
			GameObject spawner = new GameObject("BlindSpawner");
			L.Child(spawner, "spawnPos", new Vector3(3, 0, 0));
			BlindSpawner bs = L.Add<BlindSpawner>(spawner, ("spawnOnStart", true));
			bs.blindDirection = BlindSpawner.SwitchDirection.Left;
			bs.blindMode = BlindSpawner.SwitchMode.Simple;
		});
		PlayerHealth health = level.player1.GetComponent<PlayerHealth>();
		ScorePanel score = level.panel.GetComponent<ScorePanel>();
		EngineHost.Frames(2);

		Blind blind = Object.FindObjectsOfType<Blind>().Single();
		Assert.Equal(new Vector3(3, 0, 0), blind.transform.position);
		// Space fires the girl's rocket rightwards, toward the Blind.
		EngineHost.Tap(KeyCode.Space);
		Rocket shot = Object.FindObjectsOfType<Rocket>().Single();
		Assert.True(shot.rigidbody2D.velocity.x > 0);
		EngineHost.Frame();
		Hit(shot.gameObject, blind.gameObject);
		EngineHost.Frames(2);
		// The rocket is gone after its hit, though its lifetime is not over.
		Assert.True(shot == null);
		Assert.True(blind.dead);
		Assert.Equal(1, score.scoreKills);

		// Waits up to 240 frames for the tower to fire, then hits the girl with that rocket, which
		// takes her health from 5 to 4.
		for (int i = 0; i < 240 && Object.FindObjectsOfType<Rocket>().Length == 0; i++) EngineHost.Frame();
		Hit(Object.FindObjectsOfType<Rocket>().Single().gameObject, level.player1);
		Assert.Equal(4, health.health);

		// Three frames of A turn the girl left, so her next shots have negative x velocity and can
		// be told apart from the tower's rockets.
		EngineHost.Press(KeyCode.A);
		EngineHost.Frames(3);
		EngineHost.Release(KeyCode.A);
		// Each hit takes a third off the bar's x scale, giving 2/3, 1/3 and 0 after hits 1, 2 and
		// 3, so the tower has three hit points.
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Tap(KeyCode.Space);
			shot = Object.FindObjectsOfType<Rocket>().Single(r => r.rigidbody2D.velocity.x < 0);
			Hit(shot.gameObject, tower.gameObject);
			EngineHost.Frame();
			// The bar over the tower shows its share of hit points left.
			Assert.Equal((2 - i) / 3f, bar.localScale.x, 3);
		}
		// One more frame hides the bar, marks the tower dead and scores the second kill; killsMax
		// was never set, so the HUD reads "2/0".
		EngineHost.Frame();
		Assert.False(bar.gameObject.activeSelf);
		Assert.True(tower.dead);
		Assert.Equal(2, score.scoreKills);
		Assert.Equal("2/0", level.uiKills.text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J16_HealthPickupRefusesTheGhost()
	{
		GameObject shield = null;
		var level = new L(l =>
		{
			// A plain Health pickup at the origin and a shield pickup at x=10.
			L.Add<Health>(new GameObject("Health", typeof(SpriteRenderer)));
			shield = new GameObject("Shield", typeof(SpriteRenderer));
			shield.transform.position = new Vector3(10, 0, 0);
			L.Add<Health>(shield, ("shield", true));
		});
		PlayerHealth health = level.player1.GetComponent<PlayerHealth>();
		health.health = 2;
		EngineHost.Frames(2);

		// E as the ghost leaves health at 2; as the girl, E raises it to 5, and the shield then
		// takes it to 10.
		EngineHost.Tap(KeyCode.G);
		EngineHost.Frame();
		EngineHost.Tap(KeyCode.E);
		Assert.Equal(2, health.health);
		EngineHost.Tap(KeyCode.G);
		EngineHost.Frame();
		EngineHost.Tap(KeyCode.E);
		Assert.Equal(5, health.health);
		level.player1.transform.position = shield.transform.position;
		EngineHost.Frame();
		EngineHost.Tap(KeyCode.E);
		Assert.Equal(10, health.health);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void AnEnemyTouchStrikesTheGirlOnceASecondAndSparesTheGhost()
	{
		Blind blind = null;
		var level = new L(l => blind = Blind(new Vector3(1, 0, 0)).GetComponent<Blind>());
		PlayerHealth health = level.player1.GetComponent<PlayerHealth>();
		// One Collision2D built from the Blind's collider is reused for every touch.
		Collision2D touch = new Collision2D(blind.GetComponent<Collider2D>());
		EngineHost.Frames(2);

		// Two touches in a row cost only one point and trigger the Blind's "Light" animation;
		// after 1.1 s, a third touch costs another point.
		level.player1.SendMessage("OnCollisionEnter2D", touch);
		level.player1.SendMessage("OnCollisionEnter2D", touch);
		Assert.Equal(4, health.health);
		Assert.True(blind.GetComponentInChildren<Animator>().IsTriggered("Light"));
		EngineHost.Run(1.1f);
		level.player1.SendMessage("OnCollisionEnter2D", touch);
		Assert.Equal(3, health.health);

		// The ghost, touched in the same way, keeps health 5.
		EngineHost.Tap(KeyCode.G);
		EngineHost.Frame();
		level.player2.SendMessage("OnCollisionEnter2D", touch);
		Assert.Equal(5, level.player2.GetComponent<PlayerHealth>().health);
		Assert.Empty(EngineHost.errors);
	}
}
