/*
 * Sound plays the audio source on this object when called from outside.
 */
using UnityEngine;

public class Level106BackgroundPump : MonoBehaviour {
	
	public void Sound () {
		audio.Play();
	}
}
