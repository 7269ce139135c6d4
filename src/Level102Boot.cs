/*
 * When an object named "Rocket(Clone)" enters this trigger, Use is called on the JumpOn found
 * under this object's parent.
 */
using UnityEngine;

public class Level102Boot : MonoBehaviour {
	
	private JumpOn JumpOn;
	
	void Start () {
		
		JumpOn = transform.parent.GetComponentInChildren<JumpOn>();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if(col.gameObject.name == "Rocket(Clone)") {
			JumpOn.Use();
		}
	}
}
