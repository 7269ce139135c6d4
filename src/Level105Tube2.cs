/*
 * Use fires the Animator's "Up" trigger and starts the sound 0.4 s later.
 */
using UnityEngine;

public class Level105Tube2 : MonoBehaviour {
	
	public void Use () {
		
		GetComponent<Animator>().SetTrigger("Up");
		audio.PlayDelayed(0.4f);
	}
}
