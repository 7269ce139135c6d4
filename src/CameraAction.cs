/*
 * Points the main camera's CameraFollow at this object when Use is called, triggers the linked
 * object after time seconds, and hands the camera back after waitTime. Update keeps adding frame
 * time to delay, and Use refuses to start another run until delay exceeds circleTime from the
 * previous one, or ever again once oneTimeSet has made it fire.
 */
using UnityEngine;
using System.Collections;

public class CameraAction : MonoBehaviour 
{
	[SerializeField]
	private float waitTime;
	[SerializeField]
	private float time = 0.8f;
	[SerializeField]
	private GameObject useObject;		

	public bool oneTimeSet;

	private bool oneTime;
	
	private CameraFollow CameraFollow;

	private float delay;
	private float circleTime;
	
		void Start ()
		{	
		CameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
		}
		
		void Update ()
		{
		delay += Time.deltaTime;
		}
		
		public void Use ()
		{			
			// circleTime starts at zero, so the first call goes through as soon as any frame time
			// has accumulated.
			if (delay > circleTime && !oneTime)
			{
			StartCoroutine (Action ());
			}
		}

	IEnumerator Action ()
	{
	if (oneTimeSet)
	{
	oneTime = true;	
	}

    delay = 0f;

	CameraFollow.trackingObject = gameObject.transform;


	Invoke("UseObject", time);        
        
	
	// A zero waitTime is replaced for good by twice time: with time 0.8 the camera holds for 1.6
	// seconds and circleTime becomes 2.4.
	if (waitTime == 0)
	{
	waitTime = time * 2;	
	}
	circleTime = time + waitTime;
	
	yield return new WaitForSeconds (waitTime);

	CameraFollow.trackingObject = null;
	}
	
	/// <summary>
	/// Calls Use on each matching component present on useObject, so an object carrying several of
	/// them has all of them triggered; Level110Comp gets Complete1 instead.
	/// </summary>
	void UseObject ()
	{
		if (useObject != null)
		{
			if (useObject.GetComponent<Door>() != null)
			{
			useObject.GetComponent<Door>().Use();	
			}
			
			if (useObject.GetComponent<Lift>() != null)
			{
			useObject.GetComponent<Lift>().Use();	
			}
			
			if (useObject.GetComponent<Teleport>() != null)
			{
			useObject.GetComponent<Teleport>().Use();	
			}
			
			if (useObject.GetComponent<Commutator>() != null)
			{
			useObject.GetComponent<Commutator>().Use();	
			}
			
			if (useObject.GetComponent<StandLight>() != null)
			{
			useObject.GetComponent<StandLight>().Use();	
			}
			
			if (useObject.GetComponent<Level105Tube2>() != null)
			{
			useObject.GetComponent<Level105Tube2>().Use();	
			}
			
			if (useObject.GetComponent<Level109WheelBig>() != null)
			{
			useObject.GetComponent<Level109WheelBig>().Use();	
			}
			
			if (useObject.GetComponent<Level110Comp>() != null)
			{
			useObject.GetComponent<Level110Comp>().Complete1();	
			}
		}
	}	
}
