using UnityEngine;

/// <summary>
/// The end of a level, on Panel.finish: stores the level's percent in its "LevelNNN" pref, tells
/// Steam, and goes on to nextLevel through the Loading scene.
/// </summary>
public class Finish : MonoBehaviour
{
	[HideInInspector]
	public bool oneTime;

	[SerializeField]
	private string nextLevel = "MainMenu";
	[SerializeField]
	private float finishTime = 2f;

	private Panel Panel;
	private ScorePanel ScorePanel;
	private SteamStatsAndAchievements SteamStatsAndAchievements;

	void Start ()
	{
		Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		ScorePanel = Panel.GetComponent<ScorePanel>();
		if (GameObject.FindGameObjectWithTag("SteamStatsAndAchievements") != null)
		{
			SteamStatsAndAchievements = GameObject.FindGameObjectWithTag("SteamStatsAndAchievements").GetComponent<SteamStatsAndAchievements>();
		}
	}

	/// <summary>
	/// Runs once: input and the pause are blocked at once, the result is stored after delay and the
	/// next scene loads finishTime later.
	/// </summary>
	public void FinishLevel (float delay)
	{
		if (!oneTime)
		{
			oneTime = true;
			BlockInputs.blockInputs = true;
			Panel.pauser.GetComponent<Pauser>().allowPauser = false;
			Invoke("Save", delay);
		}
	}

	/// <summary>
	/// Finishing gives 50, the kills the other 50 (100 where the level has none to kill); a lower
	/// result never replaces a higher one. Steam merges after the pref is written.
	/// </summary>
	void Save ()
	{
		int percent = 100;
		if (Panel.killsMax > 0)
		{
			percent = 50 + Mathf.FloorToInt(50f * Mathf.Min(ScorePanel.scoreKills, Panel.killsMax) / Panel.killsMax);
		}

		string level = Application.loadedLevelName;
		if (percent > PlayerPrefs.GetInt(level, 0))
		{
			PlayerPrefs.SetInt(level, percent);
			PlayerPrefs.Save();
		}

		if (SteamStatsAndAchievements != null)
		{
			SteamStatsAndAchievements.Finish();
		}

		Invoke("LoadNext", finishTime);
	}

	void LoadNext ()
	{
		// BlockInputs is static, so it is cleared before the next scene starts.
		BlockInputs.blockInputs = false;
		PlayerPrefs.SetString("Loading", nextLevel);
		Application.LoadLevel("Loading");
	}
}
