/*
 * Plays Level101 from its scripted intro to the menu load, on a hand-built scene with a lift
 * platform, a guide with hint text, a leaf, two hatches and the level's controllers. Time passes
 * through runs of set length. The intro keeps inputs blocked and the girl kinematic until about 60
 * s. A guide then shows the movement and jump hints, and the platform waits for both players.
 * Riding it with the girl raised ends in a MainMenu load with MainMenuType stored as 1.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level101Tests : EngineTest
{
	/// <summary>
	/// Every object made here carries an AudioSource beside the added component.
	/// </summary>
	static T Add<T>(string name, params (string, object)[] fields) where T : Component
	{
		return LevelScene.Add<T>(new GameObject(name, typeof(AudioSource)), fields);
	}

	/// <summary>
	/// Makes a child at (0, y, 0) under the component's object and returns its Transform, as the
	/// field setters expect.
	/// </summary>
	static Transform Part(Component parent, string name, float y)
	{
		return LevelScene.Child(parent.gameObject, name, new Vector3(0, y, 0)).transform;
	}

	/// <summary>
	/// Makes a Puppet-tagged object with a LensFlare child; the asserts look it up by that tag.
	/// </summary>
	static GameObject Puppet()
	{
		GameObject p = new GameObject("Puppet");
		p.tag = "Puppet";
		LevelScene.Child(p, "Flare", Vector3.zero).AddComponent<LensFlare>();
		return p;
	}

	[Fact]
	public void J23_Level101_IntroRideGuideLeafPairAndPipeFinaleBackToTheMenu()
	{
		PlayerPrefs.SetInt("Level101Type", 0);
		// Clears GameMusic's private static instance, so the level starts with none set.
		typeof(GameMusic).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// An empty MainMenu scene gives the finale's load a target.
		EngineHost.RegisterScene("MainMenu", () => { });
		Lift platform = null;
		Text hint = null;
		Animator guide = null;
		var level = new LevelScene(l =>
		{
			l.camera.AddComponent<Animator>();
			EngineHost.SetField(l.camera.GetComponent<CameraFollow>(), "max", new Vector2(200, 60));
			EngineHost.SetField(l.camera.GetComponent<CameraFollow>(), "min", new Vector2(-200, -60));
			platform = Add<Lift>("Platform", ("Speed", 1f));
			LevelScene.Add<Sound2D>(platform.gameObject, ("maxVolume", 1f));

			GameObject g = new GameObject("Guide", typeof(AudioSource));
			// Only the first two stop positions are set, (-3, 3) and (16, 3); the other five are
			// zero.
			HelperGuidePoint point = LevelScene.Add<HelperGuidePoint>(LevelScene.Child(g, "Point", Vector3.zero), ("lift", platform),
				("StopPosition", new[] { new Vector3(-3, 3, 0), new Vector3(16, 3, 0), Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero }));
			guide = LevelScene.Child(g, "Helper", new Vector3(20, 20, 0)).AddComponent<Animator>();
			HelperGuide helper = LevelScene.Add<HelperGuide>(guide.gameObject, ("point", point.transform), ("head", Part(guide, "Head", 0)), ("turbine", Part(guide, "Turbine", 0)));
			LevelScene.Add<HelperOperation>(g, ("image", LevelScene.Child(g, "Image", Vector3.zero).AddComponent<SpriteRenderer>()), ("text", hint = LevelScene.UiText(g, "Hint")),
				("HelperGuide", helper), ("HelperGuidePoint", point), ("controllerPositive", new Sprite[6]), ("controllerNegative", new Sprite[6]));

			Leaf leaf = Add<Leaf>("Leaf", ("Lift", platform), ("SpriteRenderer", new GameObject("LeafLight").AddComponent<SpriteRenderer>()));
			foreach (string side in new[] { "Left", "Right" })
			{
				// Each side gets a leave part at y 0.84, a Top part at 0, and a Collider part at
				// 0.84 that carries an AudioSource and is passed as its Transform.
				EngineHost.SetField(leaf, "leave" + side, Part(leaf, side, 0.84f));
				EngineHost.SetField(leaf, "leave" + side + "Top", Part(leaf, side + "Top", 0));
				EngineHost.SetField(leaf, "leave" + side + "Collider", Part(leaf, side + "Collider", 0.84f).gameObject.AddComponent<AudioSource>().transform);
			}
			GameObject h = new GameObject("Hatch0");
			Hatch0 hatch0 = LevelScene.Add<Hatch0>(h, ("indicator", h.AddComponent<SpriteRenderer>()), ("Indicators", new Sprite[2]));
			LevelScene.Add<Lift>(LevelScene.Child(h, "Lift", Vector3.zero).AddComponent<AudioSource>().gameObject, ("Speed", 1f), ("maxDistance", 2f));
			Hatch hatch1 = LevelScene.Add<Hatch>(new GameObject("Hatch1", typeof(AudioSource), typeof(Animator)), ("onObjects", new GameObject[0]));
			GameObject sides = new GameObject("Sides");
			Buttons buttons = l.buttons;
			Pauser pauser = l.pauser;
			Level101Controller3 c3 = Add<Level101Controller3>("Controller3", ("Buttons", buttons), ("platform", platform), ("sides", sides), ("Hatch0", hatch0),
				("Hatch1", hatch1), ("animatorController", new RuntimeAnimatorController()), ("puppet", EngineHost.Prefab(Puppet())), ("Leaf", leaf), ("LeafSprites", new SpriteRenderer[0]));
			Puppet();
			Add<Level101Controller>("Controller", ("Pauser", pauser), ("Buttons", buttons), ("Hatch0", hatch0), ("Hatch1", hatch1), ("platform", platform), ("sides", sides),
				("gameMusic", LevelScene.Prefab("GameMusic", typeof(AudioSource), typeof(GameMusic))), ("LeafSprites", new SpriteRenderer[0]), ("Leaf", leaf),
				("Level101Camera", Add<Level101Camera>("Level101Camera", ("Level101Controller3", c3), ("platform", platform))),
				("platformLight", new GameObject("PlatformLight").AddComponent<SpriteRenderer>()));
		}, "Level101");
		Rigidbody2D girl = level.player1.rigidbody2D;
		// At 59.9 s the intro still holds the inputs and the girl; 0.2 s later both are released
		// and the live puppet is gone.
		EngineHost.Run(59.9f);
		Assert.True(BlockInputs.blockInputs);
		Assert.True(girl.isKinematic);
		EngineHost.Run(0.2f);
		Assert.False(BlockInputs.blockInputs);
		Assert.False(girl.isKinematic);
		Assert.Null(GameObject.FindGameObjectWithTag("Puppet"));
		// The intro leaves the girl at (0, 1.025, 0), and the guide's Animator has been sent Open.
		Assert.Equal(new Vector3(0, 1.025f, 0), girl.transform.position);
		Assert.True(guide.IsTriggered("Open"));
		var keys = OperationController.playerActions;
		// The hint joins the first Left and Right binding names with ", "; with the girl moved to
		// x 15, two frames later it shows the first Jump binding.
		Assert.Equal(keys.Left.Bindings[0].Name + ", " + keys.Right.Bindings[0].Name, hint.text);
		girl.transform.position = new Vector3(15, 1, 0);
		EngineHost.Frames(2);
		Assert.Equal(keys.Jump.Bindings[0].Name, hint.text);

		// The girl alone on the platform leaves it still for 6 s; once player2 stands at x 2 as
		// well, it moves within 5.1 s.
		girl.transform.position = new Vector3(-2, 1.5f, 0);
		EngineHost.Run(6);
		Assert.False(platform.liftMoving);
		level.player2.transform.position = new Vector3(2, 1.5f, 0);
		level.player2.SetActive(true);
		EngineHost.Run(5.1f);
		Assert.True(platform.liftMoving);
		level.player2.SetActive(false);
		girl.transform.position = new Vector3(0, 8, 0);
		// The finale runs frame by frame, up to 150 * 60 = 9000 frames, and stops as soon as
		// MainMenu is the loaded level.
		for (int i = 0; i < 150 * 60 && Application.loadedLevelName != "MainMenu"; i++) EngineHost.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("MainMenuType"));
		// A Puppet-tagged object is found again once the menu is loaded.
		Assert.NotNull(GameObject.FindGameObjectWithTag("Puppet"));
		Assert.Empty(EngineHost.errors);
	}
}
