// Stand-in for the Steamworks.NET Steam API (not its code): user stats and achievements kept in memory.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
		static readonly HashSet<string> achievements = new HashSet<string>();

		/// <summary>The stand-in has the stats at hand already.</summary>
		public static bool RequestCurrentStats() { return true; }

		/// <summary>A stat never set reads 0.</summary>
		public static bool GetStat(string name, out int value)
		{
			stats.TryGetValue(name, out value);
			return true;
		}

		public static bool SetStat(string name, int value)
		{
			stats[name] = value;
			return true;
		}

		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = achievements.Contains(name);
			return true;
		}

		public static bool SetAchievement(string name)
		{
			achievements.Add(name);
			return true;
		}

		/// <summary>Stats and achievements take effect when set; nothing more to store.</summary>
		public static bool StoreStats() { return true; }

		/// <summary>Clears stats and achievements and stops the stand-in Steam (SteamManager.Initialized is false until a SteamManager wakes again).</summary>
		public static void ResetAllForTests()
		{
			stats.Clear();
			achievements.Clear();
			SteamManager.Initialized = false;
		}
	}
}
