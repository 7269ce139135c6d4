using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a clean engine, with its own prefs file and the game's statics reset.</summary>
public abstract class EngineTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected EngineTest()
	{
		EngineHost.Reset();
		Debug.echo = false;
		PlayerPrefs.path = prefs;
		BlockInputs.blockInputs = false;
		GameMusicChange.blockMusic = false;
		DevSettings.demo = false;
		OperationController.listening = false;
		OperationController.playerActions = null;
		LanguageController.CheckLanguage();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		File.Delete(prefs);
	}

	/// <summary>A new active object with these components, woken as a scene's would be once built.</summary>
	protected static GameObject Make(string name, params Type[] types)
	{
		return new GameObject(name, types);
	}
}
