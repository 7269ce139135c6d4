/*
 * Runs the narrator controllers of two levels against clips of set lengths and checks when each
 * subtitle key shows and clears. Clips names each clip c<chapter>l<index>, so voice.clip.name
 * tells which line played. Subtitles builds a standalone canvas text that the controllers write
 * into. Code types digits and confirms with Return. J20 builds Level102 through LevelScene with a
 * keypad stand and a door. J33 builds a bare Tunnel scene with Steam objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NarratorTests : EngineTest
{
	static AudioClip[] Clips(int chapter, params float[] lengths)
	{
		// For example, Clips(2, 3, 1) gives c2l0 lasting 3 s and c2l1 lasting 1 s.
		return lengths.Select((l, i) => AudioClip.Create("c" + chapter + "l" + i, l)).ToArray();
	}

	static Text Subtitles()
	{
		return LevelScene.UiText(new GameObject("Canvas", typeof(Canvas)), "Subtitles");
	}

	static void Code(params KeyCode[] keys)
	{
		foreach (KeyCode k in keys) EngineHost.Tap(k);
		EngineHost.Tap(KeyCode.Return);
	}

	[Fact]
	public void J20_Level102NarratorSpeaksOnTheKeypadCodesAndPausesWithTheGame()
	{
		Text subtitles = null;
		new LevelScene(l =>
		{
			subtitles = Subtitles();
			EngineHost.SetField(EngineHost.GetField<GameObject>(l.panel, "dialogue").GetComponent<Dialogue>(), "chapter2", Clips(2, 3, 1, 1, 1, 1, 4, 1, 1));
			new GameObject("StartPosition", typeof(StartPosition)).tag = "StartPosition";

			GameObject doorGo = new GameObject("Door", typeof(AudioSource), typeof(Sound2D));
			doorGo.transform.position = new Vector3(20, 0, 0);
			EngineHost.SetField(LevelScene.Child(doorGo, "Rays", Vector3.zero).AddComponent<DoorRay>(), "RayLights", new GameObject[0]);
			Door door = LevelScene.Add<Door>(doorGo, ("front", LevelScene.Child(doorGo, "Front", Vector3.zero).AddComponent<SpriteRenderer>()),
				("sprites", new[] { Sprite.Create("off"), Sprite.Create("on") }));
			GameObject s = new GameObject("Stand", typeof(SpriteRenderer), typeof(AudioSource));
			s.transform.position = new Vector3(1, 0, 0);
			Stand stand = LevelScene.Add<Stand>(s, ("keyPadMode", true), ("Colors", new Sprite[0]));
			// Code(5, 5, 7) below matches this answer, while Code(1) does not.
			stand.keyPadAnswer = "557";
			stand.useObject = doorGo;
			LevelScene.Add<Level102DialogueController>(new GameObject("Narrator"), ("Balls", new GameObject[0]),
				("keyPadUi", l.keyPadPanel), ("KeyPad", l.keyPad), ("Door", door));
		});
		AudioSource voice = GameObject.FindGameObjectWithTag("Dialogue").audio;

		// Line 0 waits its 1 s, its clip playing from the start, then shows its subtitle.
		EngineHost.Run(0.9f);
		Assert.True(voice.isPlaying);
		Assert.Equal("", subtitles.text);
		EngineHost.Run(0.2f);
		Assert.True(voice.isPlaying);
		Assert.Equal("c2l0", voice.clip.name);
		Assert.Equal("l102s00", subtitles.text);

		// The pause holds the voice and hides the subtitle; Continue resumes both where they were.
		EngineHost.Tap(KeyCode.Escape);
		float at = voice.time;
		Assert.False(voice.isPlaying);
		Assert.False(subtitles.gameObject.activeSelf);
		EngineHost.Run(5f);
		EngineHost.Tap(KeyCode.Escape);
		Assert.True(voice.isPlaying);
		Assert.Equal(at, voice.time, 2);
		Assert.True(subtitles.gameObject.activeSelf);
		Assert.Equal("l102s00", subtitles.text);

		// Opening the keypad leaves line 0 on; a wrong code cuts it at once; line 5 follows after its delay.
		EngineHost.Tap(KeyCode.E);
		Assert.Equal("l102s00", subtitles.text);
		// The single digit 1 is a wrong code for the 557 answer.
		Code(KeyCode.Alpha1);
		Assert.Equal("c2l5", voice.clip.name);
		Assert.Equal("", subtitles.text);
		EngineHost.Run(0.9f);
		Assert.Equal("c2l5", voice.clip.name);
		Assert.Equal("l102s05", subtitles.text);

		// Code 557 then gives line 6, and the door it opens line 7, whose subtitle goes with its voice.
		EngineHost.Run(1.1f);
		Code(KeyCode.Alpha5, KeyCode.Alpha5, KeyCode.Alpha7);
		EngineHost.Run(0.5f);
		Assert.Equal("l102s06", subtitles.text);
		EngineHost.Run(1f);
		Assert.Equal("l102s07", subtitles.text);
		EngineHost.Run(1f);
		Assert.False(voice.isPlaying);
		Assert.Equal("", subtitles.text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J33_TunnelNarratorSpeaksItsThreeLinesOnTimeAndAwardsItsAchievement()
	{
		Text subtitles = null;
		EngineHost.RegisterScene("Tunnel", () =>
		{
			subtitles = Subtitles();
			new GameObject("SteamManager", typeof(SteamManager));
			new GameObject("Steam", typeof(AudioSource), typeof(SteamStatsAndAchievements)).tag = "SteamStatsAndAchievements";
			GameObject d = new GameObject("Dialogue", typeof(AudioSource), typeof(Dialogue));
			EngineHost.SetField(d.GetComponent<Dialogue>(), "chapter11", Clips(11, 5, 5, 4));
			LevelScene.Add<Level111DialogueController>(new GameObject("Tunnel", typeof(AudioSource)), ("dialogue", EngineHost.Prefab(d)));
		});
		EngineHost.Start("Tunnel");

		float now = 0;
		// Runs to 0.1 s before t and expects a blank subtitle, then runs 0.2 s more and expects
		// the key, leaving now at t + 0.1. For example, line(2f) runs 1.9 s, then 0.2 s, and now
		// becomes 2.1.
		System.Action<float, string> line = (t, key) =>
		{
			EngineHost.Run(t - 0.1f - now);
			Assert.Equal("", subtitles.text);
			EngineHost.Run(0.2f);
			Assert.Equal(key, subtitles.text);
			now = t + 0.1f;
		};
		line(2f, "l111s00");
		EngineHost.Run(9.9f - now);
		// The assert passes if the lookup fails or returns false. The achievement must still be
		// unset at 9.9 s and set by 10.1 s.
		Assert.False(Steamworks.SteamUserStats.GetAchievement("manipulated_ach4", out bool got) && got);
		EngineHost.Run(0.2f);
		Assert.True(Steamworks.SteamUserStats.GetAchievement("manipulated_ach4", out got) && got);
		// The clock was pushed to 10.1 s by hand after the two runs above, so line(14f) next runs
		// 3.8 s.
		now = 10.1f;
		line(14f, "l111s01");
		line(31.4f, "l111s02");
		Assert.Empty(EngineHost.errors);
	}
}
