/*
 * Sounds plays the serialized AudioSource when called from outside.
 */
using UnityEngine;

public class Level103Creak : MonoBehaviour {

	[SerializeField]
	private AudioSource AudioSource;
	
	public void Sounds () {
		AudioSource.Play();
	}
}
