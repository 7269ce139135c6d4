/*
 * Use plays the sound at once, then plays the Animation on capsule balls 0–3 at 0.3, 0.6, 1 and
 * 1.4 s. The array needs four entries, each with an Animation.
 */
using UnityEngine;

public class Level105Capsule : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] capsuleBall;
	
	public void Use () {
		Invoke("CapsuleBall1", 0.3f);
		Invoke("CapsuleBall2", 0.6f);
		Invoke("CapsuleBall3", 1f);
		Invoke("CapsuleBall4", 1.4f);
		audio.Play();
	}
	
	void CapsuleBall1 () {
		capsuleBall[0].GetComponent<Animation>().Play();
	}
	
	void CapsuleBall2 () {
		capsuleBall[1].GetComponent<Animation>().Play();
	}
	
	void CapsuleBall3 () {
		capsuleBall[2].GetComponent<Animation>().Play();
	}
	
	void CapsuleBall4 () {
		capsuleBall[3].GetComponent<Animation>().Play();
	}
}
