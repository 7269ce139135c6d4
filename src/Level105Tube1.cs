/*
 * Use starts the sound after 0.2 s and plays the Animation on tube balls 0–2 at 0.5, 1 and 1.5 s,
 * so three entries are needed.
 */
using UnityEngine;

public class Level105Tube1 : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] TubeBall;
	
	public void Use () {
		
		Invoke("TubeBall1", 0.5f);
		Invoke("TubeBall2", 1f);
		Invoke("TubeBall3", 1.5f);
		audio.PlayDelayed(0.2f);
	}
	
	void TubeBall1 () {
		TubeBall[0].GetComponent<Animation>().Play();
	}
	
	void TubeBall2 () {
		TubeBall[1].GetComponent<Animation>().Play();
	}
	
	void TubeBall3 () {
		TubeBall[2].GetComponent<Animation>().Play();
	}
}
