/*
 * The first living Player to touch this trigger brings the Helper into the scene, and the Helper's
 * countdown starts 8.2 seconds later; oneTime blocks any repeat.
 */
using UnityEngine;

public class Level110Leaf : MonoBehaviour {

	[SerializeField] Helper Helper;
	[SerializeField] HelperCountdown HelperCountdown;

	[HideInInspector] public bool oneTime;
	
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Player" && !oneTime && col.gameObject.GetComponent<PlayerHealth> ().health > 0) {
			oneTime = true;
			Helper.gameObject.SetActive (true);
			Helper.inScene = true;
			Invoke ("StartCountdown", 8.2F);
		}
	}

	void StartCountdown () {
		HelperCountdown.StartCountdown ();
	}
}
