/*
 * Every frame, both dice are kept inside x ranges by zeroing their velocity and snapping them
 * back, obstacle2 is hidden once dice1 passes x −9, and the raised lift is sent back when the
 * active player has moved away.
 */
using UnityEngine;

public class Level105Controller : MonoBehaviour {
		
	[SerializeField]
	private GameObject dice1;
	[SerializeField]
	private GameObject dice2;
	[SerializeField]
	private GameObject obstacle2;
	
	[SerializeField]
	private Lift lift;
	private Transform liftTrs;
	private Transform dice1Trs;
	private Transform dice2Trs;
	
	private Panel panel;
	private Transform activePlayerTransform;
	
	private float distance;
	
	private bool blocker;
	
	void Start () {
		
		dice1Trs = dice1.transform;
		dice2Trs = dice2.transform;
		liftTrs = lift.transform;
		panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
	}
	
	void Update () {
		
		if(dice1 != null && obstacle2 != null) {
			if(dice1Trs.position.x > -9 && obstacle2.activeSelf) {
				obstacle2.SetActive(false);
			}
		}
		
		if(dice1 != null) {
			// Right limit for dice1 is −6.54.
			if(dice1Trs.position.x > -6.54f) {
				dice1Trs.rigidbody2D.velocity = Vector3.zero;
				dice1Trs.position = new Vector3(-6.54f, dice1Trs.position.y, dice1Trs.position.z);
			}
		}
		
		if(dice1 != null) {
			// blocker latches once dice1 goes left of −21.82. From then on dice1 is kept between
			// −28.2 and −21.82.
			if(!blocker) {
				if(dice1Trs.position.x < -21.82f)
					blocker = true;
			}		
			if(blocker) {
				if(dice1Trs.position.x > -21.82f) {
					dice1Trs.rigidbody2D.velocity = Vector3.zero;
					dice1Trs.position = new Vector3(-21.82f, dice1Trs.position.y, dice1Trs.position.z);
				}
			}
		}
		
		if(dice1 != null) {
			if(dice1Trs.position.x < -28.2f) {
				dice1Trs.rigidbody2D.velocity = Vector3.zero;
				dice1Trs.position = new Vector3(-28.2f, dice1Trs.position.y, dice1Trs.position.z);
			}
		}
		
		// dice2's right limit depends on height: 30.4 above y 5, otherwise 23.74. Its left limit
		// is always 11.01.
		if(dice2Trs.position.y > 5) {
			if(dice2 != null) {
				if(dice2Trs.position.x > 30.4f) {
					dice2Trs.rigidbody2D.velocity = Vector3.zero;
					dice2Trs.position = new Vector3(30.4f, dice2Trs.position.y, dice2Trs.position.z);
				}
			}
		}
		
		else
			if(dice2 != null) {
			if(dice2Trs.position.x > 23.74f) {
				dice2Trs.rigidbody2D.velocity = Vector3.zero;
				dice2Trs.position = new Vector3(23.74f, dice2Trs.position.y, dice2Trs.position.z);
			}
		}
		
		if(dice2 != null) {
			if(dice2Trs.position.x < 11.01f) {
				dice2Trs.rigidbody2D.velocity = Vector3.zero;
				dice2Trs.position = new Vector3(11.01f, dice2Trs.position.y, dice2Trs.position.z);
			}
		}
		
		// Between y 0 and 7 with vertical speed below 0.001, dice2 between x 16.1 and 16.8 is
		// snapped to 16.1. For example, resting at 16.5 puts it on 16.1.
		if(dice2 != null) {
			if(dice2Trs.position.y > 0) {
				if(dice2Trs.position.y < 7) {
					if(Mathf.Abs(dice2Trs.rigidbody2D.velocity.y) < 0.001f) {
						if(dice2Trs.position.x < 16.8f) {
							if(dice2Trs.position.x > 16.1f) {
								dice2Trs.rigidbody2D.velocity = Vector3.zero;
								dice2Trs.position = new Vector3(16.1f, dice2Trs.position.y, dice2Trs.position.z);
							}
						}
					}
				}
			}
		}
		
		// This runs only when the lift sits exactly at maxDistance with direction 0. The active
		// player must then be more than 5 units from the lift for Use to be called.
		if(lift.maxDistance == liftTrs.localPosition.y) {
			activePlayerTransform = panel.activePlayerTransform;
			distance = Vector3.Distance(activePlayerTransform.position, liftTrs.position);
			if(distance > 5f && lift.direction == 0)
				lift.Use();
		}
	}
}
