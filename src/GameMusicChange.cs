/*
 * Puts this scene's clip on an object named GameMusic(Clone), instantiating the prefab when none
 * exists, and then destroys itself.
 */
using UnityEngine;

public class GameMusicChange : MonoBehaviour {

	[SerializeField] GameObject gameMusic;
	[SerializeField] AudioClip audioClip;

	AudioSource gameMusicAudioSource;
	public static bool blockMusic = false;

	void Awake () {
		if (GameObject.Find ("GameMusic(Clone)") != null) {
			gameMusicAudioSource = GameObject.Find ("GameMusic(Clone)").GetComponent<AudioSource> ();
		} else {
			GameObject cloned = Instantiate (gameMusic) as GameObject;
			gameMusicAudioSource = cloned.GetComponent<AudioSource>();
		}
		// The clip is reassigned and restarted only when it differs, so a track that is already
		// playing carries on uninterrupted.
		if (gameMusicAudioSource.clip != audioClip) {
			gameMusicAudioSource.clip = audioClip;
			gameMusicAudioSource.Play ();
		}
		// blockMusic silences the music only in the MainMenu scene.
		if (blockMusic && Application.loadedLevelName == "MainMenu") {
			gameMusicAudioSource.Stop ();
		}
		Destroy (gameObject);
	}
}
