/*
 * Applies developer switches from the Inspector when this object wakes. It publishes the demo flag
 * as a static, can wipe or seed the saved level values in PlayerPrefs, and picks a default effects
 * tier from graphics memory the first time one is needed.
 */
using UnityEngine;

public class DevSettings : MonoBehaviour {

	public bool demoVersion;
	public static bool demo;

	public bool deleteAll;
	public bool setAll;

	public int Level101;
	public int Level102;
	public int Level103;
	public int Level104;
	public int Level105;
	public int Level106;
	public int Level107;
	public int Level108;
	public int Level109;
	public int Level110;
	public int Level111;

	void Awake () {

		demo = demoVersion;

		// Runs before setAll, so level values seeded in the same Awake survive the wipe.
		if (deleteAll) {
			PlayerPrefs.DeleteAll ();
		}
		if (setAll) {
			PlayerPrefs.SetInt ("Level101", Level101);
			PlayerPrefs.SetInt ("Level102", Level102);
			PlayerPrefs.SetInt ("Level103", Level103);
			PlayerPrefs.SetInt ("Level104", Level104);
			PlayerPrefs.SetInt ("Level105", Level105);
			PlayerPrefs.SetInt ("Level106", Level106);
			PlayerPrefs.SetInt ("Level107", Level107);
			PlayerPrefs.SetInt ("Level108", Level108);
			PlayerPrefs.SetInt ("Level109", Level109);
			PlayerPrefs.SetInt ("Level110", Level110);
			PlayerPrefs.SetInt ("Level111", Level111);
		}

		// The default 10 marks an unset key, so the tier is chosen only once: above 1024 MB gives
		// 2, below 512 gives 0, and 512 to 1024 or a reported 0 gives 1; for example, 768 gives 1.
		if (PlayerPrefs.GetInt ("Effects", 10) == 10) {
			int Memory = SystemInfo.graphicsMemorySize;
			
			if (Memory > 1024) {
				PlayerPrefs.SetInt ("Effects", 2);
			} else if (Memory < 512 && Memory != 0) {
				PlayerPrefs.SetInt ("Effects", 0);
			} else {
				PlayerPrefs.SetInt ("Effects", 1);
			}
		}
	}
}
