/*
 * Ends the level only once: it blocks input, halts player1, plays a gong and the fireworks, lowers
 * the table at 1.6 s and triggers the teleport finish at 4.6 s.
 */
using UnityEngine;

public class Level110Finish : MonoBehaviour {

	[SerializeField] Lift table;
	[SerializeField] Teleport Teleport;
	[SerializeField] Level110Fireworks Level110Fireworks;
	[SerializeField] AudioClip gong;

	[HideInInspector] public bool oneTime;

	GameObject player1;

	void Start () {
		player1 = GameObject.FindGameObjectWithTag ("Panel").GetComponent<Panel> ().player1.transform.gameObject;
	}

	public void Use () {
		if (!oneTime) {
			oneTime = true;
			BlockInputs.blockInputs = true;
			// Both the stored horizontal input h and the velocity are cleared, so player1 halts
			// where it stands.
			player1.GetComponent<PlayerControl> ().h = 0;
			player1.rigidbody2D.velocity = Vector3.zero;
			AudioSource.PlayClipAtPoint (gong, transform.position);
			Level110Fireworks.Use ();
			Invoke ("TableDown", 1.6F);
			Invoke ("TeleportFinish", 4.6F);
		}
	}

	void TableDown () {
		table.Use ();
	}

	void TeleportFinish () {
		Teleport.Finish ();
	}
}
