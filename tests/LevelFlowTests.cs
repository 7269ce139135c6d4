using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : EngineTest
{
	/// <summary>The Loading scene: its spinner (Image, Text) and the canvas it fades.</summary>
	static void RegisterLoading()
	{
		EngineHost.RegisterScene("Loading", () =>
		{
			GameObject go = new GameObject("Loading", typeof(CanvasGroup), typeof(Loading));
			LevelScene.UiText(go, "Text");
			LevelScene.Child(go, "Spinner", Vector3.zero).AddComponent<Image>();
		});
	}

	static Collider2D Col(GameObject go) { return go.GetComponent<Collider2D>(); }

	[Fact]
	public void J11_PauseStopsTheLevelAndContinueOrTheKeyResumesIt()
	{
		var l = new LevelScene();
		EngineHost.Frames(2);
		Dialogue d = Object.FindObjectOfType<Dialogue>();
		d.uiText = LevelScene.UiText(d.gameObject, "Subtitles");
		d.audio.clip = AudioClip.Create("line", 30);
		d.audio.Play();
		AudioSource fan = new GameObject("Fan", typeof(AudioSource)).audio;
		fan.clip = AudioClip.Create("fan", 5);
		fan.loop = true;
		fan.Play();

		EngineHost.Tap(KeyCode.Escape);
		Assert.True(l.uiPauser.activeSelf && l.blur.enabled && BlockInputs.blockInputs && fan.mute);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(d.audio.isPlaying);
		Assert.Same(l.uiContinue.gameObject, l.eventSystem.currentSelectedGameObject);
		EngineHost.Tap(KeyCode.Return);
		EngineHost.Frame();
		Assert.False(l.uiPauser.activeSelf || l.blur.enabled || BlockInputs.blockInputs || fan.mute);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(d.audio.isPlaying);

		// Effects below 2 darken instead; pad Start pauses, B closes the controls panel, then the pause.
		PlayerPrefs.SetInt("Effects", 0);
		EngineHost.SetJoysticks("pad");
		EngineHost.Tap(KeyCode.JoystickButton7);
		EngineHost.Run(0.3f);
		Assert.Equal(0.5f, l.canvasBlack.GetComponent<Image>().color.a, 3);
		l.eventSystem.SetSelectedGameObject(l.uiOperation.gameObject);
		EngineHost.Tap(KeyCode.Return);
		Assert.True(l.uiOperationPanel.activeSelf);
		EngineHost.Tap(KeyCode.JoystickButton1);
		Assert.False(l.uiOperationPanel.activeSelf);
		Assert.True(l.pauser.paused);
		EngineHost.Tap(KeyCode.JoystickButton1);
		Assert.False(l.pauser.paused || l.blur.enabled);
		Assert.Equal(0f, l.canvasBlack.GetComponent<Image>().color.a);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J12_WaterShowsTheDeathPanelAndRestartReloads_ACheckpointRespawnsInstead()
	{
		RegisterLoading();
		GameObject water = null, cp = null;
		Hatch hatch = null;
		var l = new LevelScene(s =>
		{
			water = new GameObject("Water", typeof(AudioSource), typeof(BoxCollider2D));
			LevelScene.Add<KillTrigger>(water, ("water", true));
			hatch = new GameObject("Hatch", typeof(Animator), typeof(AudioSource)).AddComponent<Hatch>();
			EngineHost.SetField(hatch, "onObjects", new GameObject[0]);
			cp = new GameObject("Checkpoint", typeof(BoxCollider2D));
			cp.transform.position = new Vector3(30, 2, 0);
			s.panel.Checkpoint = LevelScene.Add<Checkpoint>(cp, ("hatches", new[] { hatch }));
		});
		EngineHost.Frames(2);
		water.SendMessage("OnTriggerEnter2D", Col(l.player1));
		Assert.False(l.player1.activeSelf);
		EngineHost.Run(0.8f);
		Assert.True(l.uiPauser.activeSelf && BlockInputs.blockInputs && l.blur.enabled);
		Assert.Equal(LanguageManager.GetText("girlDied"), l.uiPauser.GetComponentInChildren<Text>().text);
		Assert.False(l.uiContinue.interactable || l.pauser.allowPauser);
		Assert.Same(l.uiRestart.gameObject, l.eventSystem.currentSelectedGameObject);

		GameObject dead = l.player1;
		EngineHost.Tap(KeyCode.Return);
		EngineHost.Run(3);
		Assert.Equal("Level102", Application.loadedLevelName);
		Assert.True(l.player1 != dead && l.player1.activeSelf && !l.uiPauser.activeSelf && !BlockInputs.blockInputs);

		cp.SendMessage("OnTriggerEnter2D", Col(l.player1));
		hatch.Use();
		l.player1.GetComponent<PlayerHealth>().health = 2;
		water.SendMessage("OnTriggerEnter2D", Col(l.player1));
		Assert.True(!l.player1.activeSelf && BlockInputs.blockInputs);
		EngineHost.Run(0.8f);
		Assert.True(l.player1.activeSelf && !BlockInputs.blockInputs && !l.uiPauser.activeSelf && !hatch.oneTime);
		Assert.Equal(new Vector3(30, 2, 0), l.player1.transform.position);
		Assert.Equal(5, l.player1.GetComponent<PlayerHealth>().health);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J18_StartTeleportBringsTheGirlInAndAStandWorksTheTeleportOut()
	{
		Teleport teleport = null;
		var l = new LevelScene(s =>
		{
			TeleportStart ts = new GameObject("TeleportIn", typeof(AudioSource)).AddComponent<TeleportStart>();
			ts.enabled = false;
			GameObject sp = new GameObject("StartPosition");
			sp.tag = "StartPosition";
			LevelScene.Add<StartPosition>(sp, ("girlPosition", new Vector3(2, 1, 0)), ("TeleportStart", ts)).teleportStart = true;
			GameObject tp = new GameObject("TeleportOut", typeof(Animator), typeof(AudioSource));
			teleport = tp.AddComponent<Teleport>();
			GameObject stand = new GameObject("Stand", typeof(SpriteRenderer), typeof(AudioSource));
			LevelScene.Add<Stand>(stand, ("Colors", new Sprite[0])).useObject = tp;
		});
		EngineHost.Frames(2);
		Assert.True(l.player1.transform.localScale.y < 0.1f && BlockInputs.blockInputs);
		EngineHost.Run(0.6f);
		Assert.Equal(Vector3.one, l.player1.transform.localScale);
		Assert.Equal(1f, l.player1.transform.position.y, 3);
		Assert.False(BlockInputs.blockInputs);

		EngineHost.Tap(KeyCode.E);
		Assert.True(teleport.GetComponent<Animator>().IsTriggered("On"));
		teleport.SendMessage("OnTriggerStay2D", Col(l.player1));
		EngineHost.Run(0.6f);
		Assert.Equal(0f, l.player1.transform.localScale.y);
		Assert.True(l.finish.oneTime && BlockInputs.blockInputs && l.player1.rigidbody2D.isKinematic);
		Assert.Empty(EngineHost.errors);
	}
}
