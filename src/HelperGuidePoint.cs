/*
 * Places the guide's target point from the first player's x position. Some x bands park it at a
 * fixed stop from StopPosition and publish that stop's index, and others make it trail the player
 * at a set height above the ground. HelperGuide reads followPlayer and index to decide when to
 * open.
 */
using UnityEngine;

public class HelperGuidePoint : MonoBehaviour {

	[SerializeField] private Vector3[] StopPosition;

	[SerializeField] private Lift lift;
	private Transform liftTrs;

	private float height;
	private float heightOffset;
	private Vector3 finalPosition;

	private Transform myTransform;

	private PlayerControl PlayerControl;

	private Transform player1;

	[HideInInspector] public bool followPlayer = true;
	[HideInInspector] public int index;


	void Start () {
		myTransform = transform;

		liftTrs = lift.transform;

		player1 = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player1.transform;
		PlayerControl = player1.GetComponent <PlayerControl> ();
	}

	void Update () {
		if (player1.position.y < 30) {
			PlayerTracking ();
		}

		if (followPlayer && player1 != null) {
			if (player1.position.y < 30) {
				FollowPlayer ();
			}
		}
	}

	private void FollowPlayer () {
		// Height is taken only while the player is grounded, so jumps do not lift the point. With
		// the player at x 10, in the 3 to 14 band, the point sits at x 8, 3.5 above the last
		// ground height.
		if (PlayerControl.grounded) {
			height = player1.position.y;
		}

		finalPosition = new Vector3 (player1.position.x - 2f, height + heightOffset, 0);

		myTransform.position = finalPosition;
	}

	private void PlayerTracking () {
		// An exact boundary value such as x 3 matches no band and leaves the previous state in
		// place. StopPosition needs at least seven entries, since indices run up to 6.
		if (player1.position.x < 3f) {
			GetPosition (0);
		} else if (player1.position.x > 3f && player1.position.x < 14f) {
			StartFollow (3.5f);
		} else if (player1.position.x > 14f && player1.position.x < 21.6f) {
			GetPosition (1);
		} else if (player1.position.x > 21.6f && player1.position.x < 36f) {
			StartFollow (3);
		} else if (player1.position.x > 36f && player1.position.x < 49.3f) {
			GetPosition (2);
		} else if (player1.position.x > 49.3f && player1.position.x < 58.4f) {
			StartFollow (3);
		} else if (player1.position.x > 58.4f && player1.position.x < 61.3f) {
			// Inside the lift band the stop depends on the lift. A local y exactly equal to
			// maxDistance gives stop 4, a local y below -2.25 gives stop 3, and anything in
			// between follows the player.
			if (liftTrs.localPosition.y == lift.maxDistance) {
				GetPosition (4);
			} else if (liftTrs.localPosition.y < -2.25f) {
				GetPosition (3);
			} else {
				StartFollow (4f);
			}
		} else if (player1.position.x > 61.3f && player1.position.x < 68.76f) {
			GetPosition (4);
		} else if (player1.position.x > 68.76f && player1.position.x < 83f) {
			StartFollow (3.5f);
		} else if (player1.position.x > 83f && player1.position.x < 94f) {
			GetPosition (5);
		} else if (player1.position.x > 94f) {
			GetPosition (6);
		}
	}

	private void StartFollow (float ho) {
		if (!followPlayer || heightOffset != ho) {
			followPlayer = true;
			heightOffset = ho;
		}
	}

	private void GetPosition (int i) {
		index = i;

		if (followPlayer || myTransform.position != StopPosition [index]) {
			followPlayer = false;

			myTransform.position = StopPosition [index];
		}
	}
	
}
