/*
 * Creates its own Dialogue instance, checks the language, then plays a timed script of three lines
 * with an achievement call in between. At 36.4 s, Finish keeps this object alive across scene
 * loads and starts its audio. Update destroys the object once the loaded level isn't "Tunnel" and
 * its audio is not playing.
 */
using UnityEngine;

public class Level111DialogueController : MonoBehaviour {
	[SerializeField]
	private GameObject dialogue;

	private Dialogue Dialogue;
	private SteamStatsAndAchievements SteamStatsAndAchievements;

	void Start () {
		if(GameObject.FindGameObjectWithTag("SteamStatsAndAchievements") != null) {
			SteamStatsAndAchievements = GameObject.FindGameObjectWithTag("SteamStatsAndAchievements").GetComponent<SteamStatsAndAchievements>();
		}
		
		// The script speaks through this freshly created instance rather than one found in the
		// scene.
		GameObject dialogue1 = Instantiate(dialogue, Vector3.zero, Quaternion.identity) as GameObject;

		Dialogue = dialogue1.GetComponent<Dialogue>();
		LanguageController.CheckLanguage();
		
		Dialogue.Speak(11, 0, 2f);
		Invoke("Achievement", 10f);
		Invoke("S01", 14f);
		Invoke("S02", 31.4f);
		Invoke("Finish", 36.4f);
	}

	void S01 () {
		Dialogue.Speak(11, 1, 0f);
	}

	void Achievement () {
		if(SteamStatsAndAchievements != null) {
			SteamStatsAndAchievements.Manipulated();
		}
	}

	void S02 () {
		Dialogue.Speak(11, 2, 0f);
	}

	void Finish () {
		// Keeping the object alive lets its clip continue playing into the next scene.
		DontDestroyOnLoad(gameObject);
		audio.Play();
	}

	void Update () {
		// This check runs every frame from the start, not only after Finish.
		if(Application.loadedLevelName != "Tunnel" && audio.isPlaying == false) {
			Destroy(gameObject);
		}

	}
}
