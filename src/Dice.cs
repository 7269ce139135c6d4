/*
 * Keeps a physics dice from tipping past angle degrees, pushes it toward a point one unit above an
 * enemy in TakeDamage, and plays a landing shake and sound after a fast fall. oneTime turns false
 * once the dice falls faster than 8 units per second and turns back, firing the effects, when
 * vertical speed rises above -1.
 */
using UnityEngine;

public class Dice : MonoBehaviour 
{
	[SerializeField]
	private float force = 100f;
	[SerializeField]
	private bool keepLevel = true;
	[SerializeField]
	private float angle = 30;
	
	[SerializeField]
	private AudioClip dropSound;
	
	private bool oneTime = true;

	private void Update() 
	{
	if (keepLevel)
	{
	KeepLevel();	
	}
	
	if (oneTime)
	{
	if (rigidbody2D.velocity.y < -8)
		{
		oneTime = false;	
		}	
	}
	
	if (!oneTime)
	{
	if (rigidbody2D.velocity.y > -1)
		{
		oneTime = true;	
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().Shake (new Vector2(0, -0.2f), 0.12f, false);	
		AudioSource.PlayClipAtPoint(dropSound, transform.position);	
		}	
	}
	}
	
	public void TakeDamage(Transform enemy)
	{
		// The direction runs from the dice to one unit above the enemy, so its length and the
		// force grow with distance.
		Vector3 dir = enemy.position + Vector3.up - transform.position;
		rigidbody2D.AddForce(dir*force);
	}
	

	private void KeepLevel()
	{
		
		// Euler z lies in 0 to 360, so with angle 30 a tilt of 45 is clamped to 30 and one of 300
		// to 330, with the spin reversed either way.
		if (transform.localEulerAngles.z > angle)
		{
			if (transform.localEulerAngles.z < 180)
			{
			rigidbody2D.angularVelocity = -rigidbody2D.angularVelocity;
			transform.localEulerAngles = new Vector3 (transform.rotation.x, transform.rotation.y, angle);
			return;
			}
		}
	
		if (transform.localEulerAngles.z > 180)
		{
			if (transform.localEulerAngles.z < 360 - angle)
			{
			rigidbody2D.angularVelocity = -rigidbody2D.angularVelocity;
			transform.localEulerAngles = new Vector3 (transform.rotation.x, transform.rotation.y, 360 - angle);
			}
		}
	}
}
