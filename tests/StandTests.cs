/*
 * Drives a keypad stand linked to a door through simulated key taps and checks what the keypad
 * panel, the input block and the door show afterwards. The first code entered, 557, is built with
 * a backspace and a numeric-keypad digit and is granted. About a second later the door is off
 * duty, the panel is closed and input is released. A second code that runs past ten digits is
 * denied; its text is then cleared while the panel stays open.
 */
using UnityEngine;
using Xunit;

public class StandTests : EngineTest
{
	[Fact]
	public void J17_KeypadStandGrantsTheRightCodeAndUsesItsObject()
	{
		Stand stand = null;
		Door door = null;
		var level = new LevelScene(l =>
		{
			GameObject doorGo = new GameObject("Door", typeof(AudioSource), typeof(Sound2D));
			doorGo.transform.position = new Vector3(20, 0, 0);
			LevelScene.Child(doorGo, "Rays", Vector3.zero).AddComponent<DoorRay>();
			EngineHost.SetField(doorGo.transform.Find("Rays").GetComponent<DoorRay>(), "RayLights", new GameObject[0]);
			door = LevelScene.Add<Door>(doorGo, ("front", LevelScene.Child(doorGo, "Front", Vector3.zero).AddComponent<SpriteRenderer>()),
				("sprites", new[] { Sprite.Create("off"), Sprite.Create("on") }));
			GameObject s = new GameObject("Stand", typeof(SpriteRenderer), typeof(AudioSource));
			s.transform.position = new Vector3(1, 0, 0);
			stand = LevelScene.Add<Stand>(s, ("keyPadMode", true), ("Colors", new Sprite[0]));
			stand.keyPadAnswer = "557";
			stand.useObject = doorGo;
		});
		EngineHost.Frames(2);

		EngineHost.Tap(KeyCode.E);
		Assert.True(level.keyPadPanel.activeSelf);
		Assert.True(BlockInputs.blockInputs);

		EngineHost.Tap(KeyCode.Alpha5);
		EngineHost.Tap(KeyCode.Alpha5);
		EngineHost.Tap(KeyCode.Alpha8);
		// Backspace drops the last digit, turning "558" into "55".
		EngineHost.Tap(KeyCode.Backspace);
		Assert.Equal("55", level.uiKeyPadText.text);
		// Numeric-keypad digits count like top-row digits, making "557", which equals
		// keyPadAnswer.
		EngineHost.Tap(KeyCode.Keypad7);
		EngineHost.Tap(KeyCode.Return);
		Assert.Equal("ACCESS GRANTED", level.uiKeyPadText.text);
		EngineHost.Run(1.1f);
		Assert.False(door.onDuty);
		Assert.False(level.keyPadPanel.activeSelf);
		Assert.False(BlockInputs.blockInputs);

		// The code takes ten digits at most.
		EngineHost.Tap(KeyCode.E);
		// The eleventh tap is not added to the text.
		for (int i = 0; i < 11; i++) EngineHost.Tap(KeyCode.Alpha1);
		Assert.Equal("1111111111", level.uiKeyPadText.text);
		EngineHost.Tap(KeyCode.Return);
		Assert.Equal("ACCESS DENIED", level.uiKeyPadText.text);
		EngineHost.Run(1.1f);
		Assert.Equal("", level.uiKeyPadText.text);
		Assert.True(level.keyPadPanel.activeSelf);
		// No errors were recorded while the test ran.
		Assert.Empty(EngineHost.errors);
	}
}
