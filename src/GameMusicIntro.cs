/*
 * Crossfades from GameMusic(Clone) into this object's own audio: each frame adds 0.0025 to vol, so
 * after about 400 frames this source is at full volume and the other is silent.
 */
using UnityEngine;

public class GameMusicIntro : MonoBehaviour {

	AudioSource gameMusic;
	float vol;

	void Start () {
		if (GameObject.Find("GameMusic(Clone)") != null) {
			gameMusic = GameObject.Find ("GameMusic(Clone)").GetComponent<AudioSource>();
		}
	}

	void Update () {
		if (vol < 1) {
			vol += 0.0025f;
		}
		audio.volume = vol;
		if (gameMusic != null) {
			gameMusic.volume = 1-vol;
		}
	}
}
