/*
 * Lets the skittle rotate once it passes x 41.5, then stops it at x 47. The same applies at 321
 * onwards whenever it is back below 46.2.
 */
using UnityEngine;

public class Level102Skittle : MonoBehaviour {
	
	private Transform myTransform;
	private Rigidbody2D myRigidbody2D;
	
	private bool oneTime;
	private bool oneTime2;
	
	void Start () {
	
		myTransform = transform;
		myRigidbody2D = GetComponent<Rigidbody2D>();
	}
	
	void Update () {
		
		if(myRigidbody2D.fixedAngle)
			if(myTransform.position.x > 41.5f)
				myRigidbody2D.fixedAngle = false;
		if(myTransform.position.x > 47f) {
			myTransform.rigidbody2D.velocity = Vector3.zero;
			oneTime = true;
		}
		// oneTime never resets, so the stop below 46.2 stays active for good.
		if(oneTime)
			if(myTransform.position.x < 46.2f)
				myTransform.rigidbody2D.velocity = Vector3.zero;
		if(!oneTime2) {
			// The sound plays once, the first time the z angle is between 250 and 280 degrees.
			if(myTransform.eulerAngles.z > 250 && myTransform.eulerAngles.z < 280) {
				audio.Play();
				oneTime2 = true;
			}
		}
	}
}
