/*
 * Keeps per-level progress consistent between PlayerPrefs and Steam stats and unlocks
 * achievements, doing nothing when SteamManager is not initialized. Start runs a sync and medal
 * check once for an object kept across scene loads. Finish repeats the sync and checks medals a
 * second later.
 */
using UnityEngine;

public class SteamStatsAndAchievements : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad(gameObject);

		if (!SteamManager.Initialized)
		{
			return;
		}

		Equal();
		Medals();
	}

	private void Equal()
	{
		Steamworks.SteamUserStats.RequestCurrentStats();

		int lvlPlayerPrefs;
		int lvlSteam;

		// Covers levels 1 to 11, so i = 5 gives "Level105" and "manipulated_level105"; whichever
		// side holds the larger value overwrites the other.
		for (int i = 1; i < 12; i ++)
		{
			lvlPlayerPrefs = PlayerPrefs.GetInt("Level1" + i.ToString("00"), 0);
			Steamworks.SteamUserStats.GetStat("manipulated_level1" + i.ToString("00"), out lvlSteam);

			if (lvlPlayerPrefs > lvlSteam)
			{
				Steamworks.SteamUserStats.SetStat("manipulated_level1" + i.ToString("00"), lvlPlayerPrefs);
			}
			else if (lvlPlayerPrefs < lvlSteam)
			{
				PlayerPrefs.SetInt("Level1" + i.ToString("00"), lvlSteam);
			}
		}

		Steamworks.SteamUserStats.StoreStats();
	}

	public void Finish()
	{
		if (!SteamManager.Initialized)
		{
			return;
		}

		Equal();

		Invoke ("Medals", 1f);
	}

	bool medal50 = true;
	bool medal75 = true;
	bool medal100 = true;

	//Сколько у игрока прогрессссса (levelOpen) чтоб выдать медальки
	void Medals()
	{
		// Any level below 50, 75 or 100 clears that medal's flag, and the flags reset afterwards;
		// ten levels at 100 and one at 60 earn only manipulated_ach5.
		for (int i = 1; i < 12; i ++)
		{
			int levelOpen = PlayerPrefs.GetInt("Level1" + i.ToString("00"), 0);

			if (levelOpen < 50)
			{
				medal50 = false;
			}
			if (levelOpen < 75)
			{
				medal75 = false;
			}
			if (levelOpen < 100)
			{
				medal100 = false;
			}
		}

		if (medal50)
		{
			Achievement ("manipulated_ach5");
		}
		if (medal75)
		{
			Achievement("manipulated_ach6");
		}
		if (medal100)
		{
			Achievement("manipulated_ach7");
		}

		medal50 = true;
		medal75 = true;
		medal100 = true;
	}

	void Achievement(string name)
	{
		if (!SteamManager.Initialized)
		{
			return;
		}

		bool target;
		Steamworks.SteamUserStats.GetAchievement(name, out target);
		
		// Only unlocks, stores and sounds for achievements not yet held, without restarting a
		// sound already playing.
		if (!target)
		{
			Steamworks.SteamUserStats.SetAchievement(name);
			Steamworks.SteamUserStats.StoreStats();
			if (!audio.isPlaying)
			{
				audio.Play();
			}
		}
	}
	

	public void Izec()
	{
		Achievement("manipulated_ach1");
	}

	public void BlackBeard()
	{
		Achievement("manipulated_ach2");
	}

	public void Babatunde()
	{
		Achievement("manipulated_ach3");
	}

	public void Manipulated()
	{
		Achievement("manipulated_ach4");
	}

	public void CommonSense()
	{
		Achievement("manipulated_ach8");
	}
}
