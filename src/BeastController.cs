/*
 * Sequences the boss fight around Beast. StartFight shows the boss health panel and, one second
 * later, activates the beast, mirroring its x position half the time. Update watches for the
 * beast's death and then, once only, schedules the level's boss-off step after 4 s and the
 * achievement call after 10.7 s.
 */
using UnityEngine;

public class BeastController : MonoBehaviour {
	[SerializeField]
	private Beast Beast;
	[SerializeField]
	private Level110Comp Level110Comp;
	[SerializeField]
	private BossHealth BossHealth;

	bool oneTime;
	SteamStatsAndAchievements SteamStatsAndAchievements;

	void Start () {
		if(GameObject.FindGameObjectWithTag("SteamStatsAndAchievements") != null) {
			SteamStatsAndAchievements = GameObject.FindGameObjectWithTag("SteamStatsAndAchievements").GetComponent<SteamStatsAndAchievements>();
		}
	}
	void Update () {
		// Beast.dead stays true, so oneTime keeps the two invokes from being scheduled again every
		// frame.
		if(oneTime == false && Beast.dead == true) {
			oneTime = true;
			Invoke("CompLoaded", 4f);
			Invoke("Achievement", 10.7f);
		}
	}

	public void StartFight() {
		HealthPanelOn();
		Invoke("BeastOn", 1f);
	}

	void HealthPanelOn() {
		BossHealth.On();
	}
	
	void BeastOn () {
		Beast.gameObject.SetActive(true);

		int rand = Random.Range(0, 2);
		// Range(0, 2) returns 0 or 1, so half the time the beast spawns mirrored across x = 0.
		if (rand == 1) {
			Beast.transform.position = new Vector3(-Beast.transform.position.x, Beast.transform.position.y, Beast.transform.position.z);
		}
	}

	void CompLoaded () {
		Level110Comp.BossOff();
	}

	void Achievement () {
		// The Steam object may not exist in the scene; in that case nothing is called.
		if(SteamStatsAndAchievements != null) {
			SteamStatsAndAchievements.Babatunde();
		}
	}
	
}
