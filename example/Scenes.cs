using UnityEngine;

/// <summary>The scenes the host builds (scenes themselves are not written: this code builds their objects).</summary>
public static class Scenes
{
	public const string First = "Splash";

	public static void Register()
	{
		EngineHost.RegisterScene(First, () => { });
	}
}
