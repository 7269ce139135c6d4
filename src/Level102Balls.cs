/*
 * Each frame, every non-null ball left of x 9.24 is put back on 9.24 and its velocity is zeroed.
 */
using UnityEngine;

public class Level102Balls : MonoBehaviour {
	
	[SerializeField]
	private Transform[] Balls;
	
	void Update () {
		
		for(int i = 0; i < Balls.Length; i++) {
			if(Balls[i] != null)
				if(Balls[i].position.x < 9.24f) {
					Balls[i].rigidbody2D.velocity = Vector3.zero;
					Balls[i].position = new Vector3(9.24f, Balls[i].position.y, Balls[i].position.z);
				}	
		}
	}
}
