/*
 * Acts as a use point. When the panel's active player is within workDistance and presses Use while
 * inputs aren't blocked, a ghost player gets an info text and a refusal sound. Otherwise it
 * triggers useObject, plays its animation, sound and a small camera shake, and switches on the
 * objects in ObjectsOn. After a successful use, Allow locks out further uses for 0.8 seconds.
 * Commutator can replace useObject at runtime, and blockUse suppresses several of the component
 * calls.
 */
using UnityEngine;
using System.Collections;

public class Cutout : MonoBehaviour 
{
	[SerializeField]
	private float workDistance = 3.5f;

	[SerializeField]
	private InfoText InfoText;
	
	[SerializeField]
	private AudioClip girlOnlyFalse;
	
	public GameObject useObject;
	
	[SerializeField]
	private GameObject[] ObjectsOn;
	
	public bool blockUse;
		
	private Panel panel;

	private Transform myTransform;

	private Transform activePlayerTransform;	//Местоположение главного миньона

	private float distance;
	
	private Animator anim;
	
	private bool allow = true;

	private void Start() 
	{
    myTransform = transform;
	panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
	anim = GetComponent<Animator>();
	}
	
	private void Update() 
	{
	activePlayerTransform = panel.activePlayerTransform;

	distance = Vector3.Distance(activePlayerTransform.position, myTransform.position);

    // allow blocks repeated presses during the 0.8-second lockout; a ghost refusal does not start
    // the lockout, so it can repeat on every press.
    if(distance < workDistance && !BlockInputs.blockInputs && allow && OperationController.playerActions.Use.WasPressed)
	{   	
    if (activePlayerTransform.GetComponent<PlayerControl>().ghost)
    {
    GirlOnly();	
    AudioSource.PlayClipAtPoint(girlOnlyFalse, transform.position);
    }
    else
    {
    Use();
    anim.SetTrigger("Use");
    audio.Play();
    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().Shake (new Vector2(0.1f, 0), 0.2f, false);
    StartCoroutine (Allow());
    }
	}
	}
	
	
	/// <summary>
	/// Every component found on useObject is used, not just the first; with blockUse set,
	/// LiftHorizontal, Level106Speaker, Level107Compass and the Level108 components are skipped
	/// while the rest still fire.
	/// </summary>
	private void Use()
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
			
			if (useObject.GetComponent<LiftHorizontal>() != null && !blockUse)
			{
			useObject.GetComponent<LiftHorizontal>().Use();	
			}
			
			if (useObject.GetComponent<CableController>() != null)
			{
			useObject.GetComponent<CableController>().Use();		
			}
			
			if (useObject.GetComponent<Level105Tube1>() != null)
			{
			useObject.GetComponent<Level105Tube1>().Use();	
			}
			
			if (useObject.GetComponent<Level105Capsule>() != null)
			{
			useObject.GetComponent<Level105Capsule>().Use();	
			}
			
			if (useObject.GetComponent<Level106Speaker>() != null && !blockUse)
			{
			useObject.GetComponent<Level106Speaker>().Use();	
			}
			
			if (useObject.GetComponent<Level107Compass>() != null && !blockUse)
			{
			useObject.GetComponent<Level107Compass>().Use();	
			}
			
			if (useObject.GetComponent<Level108Controller>() != null && !blockUse)
			{
			useObject.GetComponent<Level108Controller>().Use();	
			}
			
			if (useObject.GetComponent<Level108VintageSwitch>() != null && !blockUse)
			{
			useObject.GetComponent<Level108VintageSwitch>().Use();	
			}
			
			if (useObject.GetComponent<Level108VintageDrop>() != null && !blockUse)
			{
			useObject.GetComponent<Level108VintageDrop>().Use();	
			}
			
			if (useObject.GetComponent<Level109CardController>() != null)
			{
			useObject.GetComponent<Level109CardController>().Use();	
			}
			
			if (useObject.GetComponent<Level109Stand>() !=null)
			{
			useObject.GetComponent<Level109Stand>().Use();	
			}
		}
		
		if (ObjectsOn.Length != 0)
		{
			for (int i = 0; i < ObjectsOn.Length; i++)
			{
				if (ObjectsOn[i] != null)
				{
				ObjectsOn[i].SetActive(true);
				}
			}
		}
	}
	
	
	private void GirlOnly()
	{
	InfoText.Show ();
	}

	IEnumerator Allow ()
	{
	// allow is cleared at once, so the lockout begins in the same frame as the use.
	allow = false;
	yield return new WaitForSeconds (0.8f);
	allow = true;
	}
}
