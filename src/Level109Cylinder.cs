/*
 * Spins a cylinder about its x axis and rests it on a 36-degree step; a first cylinder schedules
 * StopRotation, and each slowing cylinder stops its slot in turn.
 */
using UnityEngine;

public class Level109Cylinder : MonoBehaviour
{
	[SerializeField]
	private GameObject slot;
	
	[SerializeField]
	private bool first = true;

	[SerializeField]
	private float rotation;
	
	[HideInInspector]
	public bool stopRotate;
	
	[HideInInspector]
	public bool rotate;
	
	[HideInInspector]
	public float iRotation;

	private Transform myTransform;
	
	private float rotationStoping;
	
	private double stopTime;
	
	private int spinTimes;

	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(rotate) Rotation();
	}
	
	public void UseAction()
	{
		spinTimes++;
		
		rotate = true;
		rotationStoping = 0f;
		stopRotate = false;
		
		if(first)
		{
			if(spinTimes != 5)
			{
				// Only the fifth use runs the long 7-second spin.
				stopTime = Random.Range(.4f, 1f);
			} else
			{
				stopTime = 7f;	
			}
			Invoke("StopRotation", (float)stopTime);
		}
	}
	
	private void Rotation()
	{
		if(!stopRotate)
		{
			rotation -= 9f;	
		} else
		{
			if(rotationStoping < 7.2f)
			{
				// The step 8 - rotationStoping shrinks by 0.05 per frame to about 0.8, and only
				// then is a resting angle sought.
				rotationStoping += .05f;
			} else
			{
				iRotation = Mathf.FloorToInt(rotation);
				
				if(spinTimes == 5)
				{
					if(iRotation == -72f || iRotation == -252f)
					{
						rotate = false;
					}
				}
				else if(iRotation % 36f == 0f)
				{
					// Without a slot, -72 and -252 are skipped except on the fifth spin.
					if(slot != null || (iRotation != -72f && iRotation != -252f))
					{
						rotate = false;	
					}
				}
				
				if(!rotate)
				{
					audio.Play();
				}
				
				if(slot != null) slot.GetComponent<Level109Cylinder>().stopRotate = true;
				
				
			}
			
			rotation -= 8f - rotationStoping;
		}
		
		if(rotation < -360) rotation = 0f;
		
		myTransform.rotation = Quaternion.Euler(rotation, 0f, 0f);
	}
	
	private void StopRotation()
	{
		stopRotate = true;
	}
}
