/*
 * Until the schema object becomes active, this uses platform1 when it rests at its maxDistance
 * while player1 stands right of x -10.4 and below y -2. After that, it widens the platform sound's
 * workDistance to 30.
 */
using UnityEngine;

public class Level110Start : MonoBehaviour {

	[SerializeField] LiftHorizontal platform1;
	[SerializeField] GameObject schema;

	Transform player1;
	Transform platform1Trs;
	Sound2D Sound2D;

	void Start () {
		player1 = GameObject.FindGameObjectWithTag ("Panel").GetComponent<Panel> ().player1.transform;
		platform1Trs = platform1.transform;
		Sound2D = platform1.GetComponent<Sound2D> ();

	}

	void Update () {
		if (!schema.activeSelf) {
			if (!platform1.liftMoving) {
				if (platform1Trs.localPosition.x == platform1.maxDistance) {
					if (player1.position.x > -10.4F) {
						if (player1.position.y < -2F) {
							// MovePlatform repeats these checks 0.2 s later, so the platform only
							// moves if the conditions still hold.
							Invoke ("MovePlatform", 0.2F);
						}
					}
				}
			}
		} else {
			// The value is written only when it differs, so it is set once rather than on every
			// frame.
			if (Sound2D.workDistance != 30F) {
				Sound2D.workDistance = 30F;
			}
		}

	}

	void MovePlatform () {
		if (!platform1.liftMoving) {
			if (platform1Trs.localPosition.x == platform1.maxDistance) {
				if (player1.position.x > -10.4F) {
					if (player1.position.y < -2F) {
						platform1.Use ();
						audio.Play ();
					}
				}
			}
		}

	}
}
