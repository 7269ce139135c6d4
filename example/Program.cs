using UnityEngine;

/// <summary>Starts the game as its host would: registers the scenes and loads the first.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		EngineHost.Start(Scenes.First);
	}
}
