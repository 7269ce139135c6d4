// Stand-in for the usual SteamManager component of Steamworks.NET projects (not its code): starts the stand-in Steam when it wakes.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static SteamManager instance;

	/// <summary>True once a SteamManager has woken (the stand-in Steam has started).</summary>
	public static bool Initialized { get; internal set; }

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		Initialized = true;
	}

	void OnDestroy()
	{
		if (instance != this)
			return;
		instance = null;
		Initialized = false;
	}
}
