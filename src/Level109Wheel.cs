/*
 * Turns a dial 36 degrees per Use, at one degree per frame, ignoring Use while turning.
 */
using UnityEngine;

public class Level109Wheel : MonoBehaviour
{	
	public float angle;

	float rotation;

	Transform myTransform;
	bool allowSpin  = true;
	
	
	void Start()
	{
		myTransform = transform;
	}

	public void Use() {

		if(allowSpin){

				if (angle < 360)
					angle = angle + 36;

			audio.Play();
		}
	}
	

	void Update () {
		if (rotation < angle) {
			allowSpin = false;
			Rotation();
		} else if (rotation >= 360) {
			rotation = 0;
			angle = 0;
		}
		else if ( rotation >= angle){
			allowSpin = true;
		}
	}
	
	
	void Rotation()
	{
		rotation++;
		myTransform.rotation = Quaternion.Euler (0,0,rotation);
	}

}
