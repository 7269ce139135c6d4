using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The front end (J01-J08) through the example's scenes, played with keys as a player would.</summary>
public class MenuTests : EngineTest
{
	static MainMenuScene Menu()
	{
		Scenes.Register();
		EngineHost.Start("MainMenu");
		EngineHost.Run(0.2f);
		return Scenes.menu;
	}

	static void Keys(params KeyCode[] keys)
	{
		foreach (KeyCode k in keys) EngineHost.Tap(k);
		EngineHost.Run(1.1f);
	}

	static GameObject Selected { get { return Scenes.menu.eventSystem.currentSelectedGameObject; } }

	[Fact]
	public void J02_PlayShowsTheLevelGridBackReturnsExitAsksNoReturnsYesQuits()
	{
		int[] percent = { 100, 50, 49, 0, 0, 0, 0, 0, 50, 50, 75 };
		for (int i = 0; i < 11; i++) PlayerPrefs.SetInt("Level1" + (i + 1).ToString("00"), percent[i]);
		PlayerPrefs.SetInt("Level104", 80);
		var m = Menu();
		Assert.Same(m.play.gameObject, Selected);

		Keys(KeyCode.Return);
		Assert.True(m.playPanel.activeSelf);
		Assert.False(m.mainPanel.activeSelf);
		Assert.Same(m.levels[1].gameObject, Selected);
		Assert.Equal(new[] { "100%", "50%", "49%" }, m.levelsText.Skip(1).Take(3).Select(t => t.text));
		Assert.True(m.levelsImage[3].enabled);
		Assert.False(m.levels[4].interactable);
		Assert.False(m.levelsText[4].enabled);
		Assert.True(m.levels[5].interactable);
		Assert.Equal("COMPLETED", m.levelsText[11].text);
		Assert.Equal("50%", m.levelsText[10].text);
		EngineHost.Tap(KeyCode.RightArrow);
		Assert.Same(m.levels[2].gameObject, Selected);

		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.True(m.mainPanel.activeSelf);
		Assert.False(m.playPanel.activeSelf);
		Assert.Same(m.play.gameObject, Selected);

		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		Assert.True(m.exitPanel.activeSelf);
		Assert.Same(m.no.gameObject, Selected);
		Keys(KeyCode.Return);
		Assert.False(m.exitPanel.activeSelf);
		Assert.True(m.mainPanel.activeSelf);
		Assert.False(Application.quitting);

		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		Keys(KeyCode.UpArrow, KeyCode.Return);
		Assert.True(Application.quitting);
		Assert.Empty(EngineHost.errors);
	}
}
