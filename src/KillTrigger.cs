/*
 * Handles anything that enters a kill zone. It spawns an optional splash, then either respawns the
 * first player or shows the death panel, calls PreTransform for the second player, and disposes of
 * enemies, explosives and any other object.
 */
using UnityEngine;

public class KillTrigger : MonoBehaviour {

	[SerializeField] private GameObject splash;
	[SerializeField] private bool water;

	private KillTriggerMain killTriggerMain;

	private Panel Panel;

	private GameObject player1;
	private GameObject player2;


	void Start () {
		killTriggerMain = GameObject.Find ("KillTriggerMain").GetComponent <KillTriggerMain> ();

		Panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ();

		player1 = Panel.player1;
		player2 = Panel.player2;
	}

	private void OnTriggerEnter2D (Collider2D col) {
		Splash (col.transform);

		if (water) {
			audio.Play ();
		}

		// For player1, an active checkpoint means a respawn. Otherwise the player is hidden and
		// the death panel opens 0.7 seconds later, with girlDied text when the player is tagged
		// Player and bodyDied text when it is not.
		if (col.gameObject == player1) {
			if (player1.tag == "Player") {
				if (Panel.Checkpoint != null && Panel.Checkpoint.checkpointActive) {
					Panel.Checkpoint.PreStartReborn ();
				} else {
					killTriggerMain.mainText = LanguageManager.GetText("girlDied");

					col.gameObject.SetActive (false);

					Invoke ("KillTriggerPanelOnDelay", 0.7f);
				}
			} else {
				if (Panel.Checkpoint != null && Panel.Checkpoint.checkpointActive) {
					player1.GetComponent <GhostButton> ().PreTransform ();
					Panel.Checkpoint.PreStartReborn ();
				} else {
					player1.GetComponent <GhostButton> ().PreTransform ();
					killTriggerMain.mainText = LanguageManager.GetText("bodyDied");

					col.gameObject.SetActive (false);

					Invoke ("KillTriggerPanelOnDelay", 0.7f);
				}
			}
		} else if (col.gameObject == player2) {
			if (water) {
				player1.GetComponent <GhostButton> ().ghostExplosionAllow = false;
			}
			
			player1.GetComponent <GhostButton> ().PreTransform ();
		} else if (col.gameObject.tag == "Enemy") {
			if (col.gameObject.GetComponent <Pilot> () != null) {
				Destroy (col.gameObject);
			} else {
				col.gameObject.transform.root.gameObject.SetActive (false);
			}
		} else if (col.gameObject.layer == 8) {
			if (col.gameObject.GetComponent <Bomb> () != null) {
				col.gameObject.GetComponent <Bomb> ().Explode ();
			}

			if (col.gameObject.GetComponent <Dinamite> () != null) {
				col.gameObject.GetComponent <Dinamite> ().Explode ();
			}
		} else {
			Destroy (col.gameObject);
		}
	}

	private void KillTriggerPanelOnDelay () {
		killTriggerMain.KillTriggerPanelOn ();
	}

	private void Splash (Transform col) {
		if (splash != null) {
			// The splash takes the entrant's x, the trigger's own y and a z of 0.
			Instantiate (splash, new Vector3 (col.transform.position.x, transform.position.y, 0), splash.transform.rotation);
		}
	}
}
