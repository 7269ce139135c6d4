/*
 * Animates a door's ray barrier. Update grows the y scale by 0.2 per frame up to 1 while opened
 * and shrinks it to 0 otherwise, switching the RayLights objects on or off as it does. GiveDamage
 * plays a sound and flashes the particle systems larger and brighter for 0.4 seconds. When the
 * victim is player1, it also pushes them away from the ray's x and blocks their horizontal input
 * for the same 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class DoorRay : MonoBehaviour 
{
	[SerializeField]
	private GameObject[] RayLights;

	[HideInInspector]
	public bool opened;
	
	private Transform myTransform;
	
	private GameObject player1;
	
	private ParticleSystem[] RayParSys;
	
	private float s;
		
	private Color oldColor = Color.white;
	private Color newColor = Color.white;

	private void Start () 
	{
	myTransform = transform;
	player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1;
	
	RayParSys = new ParticleSystem[RayLights.Length];
	
	for (int i = 0; i < RayLights.Length; i++)
	{
	RayParSys[i] = RayLights[i].GetComponentInChildren<ParticleSystem>();	
	}
	
	// Alpha 0.4 is the resting particle colour and 0.8 the flash colour used by VisualEffects.
	oldColor.a = 0.4f;
	newColor.a = 0.8f;
	}
	
	public IEnumerator GiveDamage (GameObject go)
	{
	audio.Play();	
	StartCoroutine ("VisualEffects");
		
		if (go == player1)
		{
		player1.GetComponent<PlayerControl>().blockHorizontalInputs = true;
		
		// A player left of the ray is pushed left, otherwise right, with no vertical force.
		if (player1.transform.position.x < myTransform.position.x)
		{
		player1.rigidbody2D.AddForce(new Vector2(-200, 0));	
		}else
		player1.rigidbody2D.AddForce(new Vector2(200, 0));
		}
	
	yield return new WaitForSeconds (0.4f);
		
		if (go == player1)
		{
		player1.GetComponent<PlayerControl>().blockHorizontalInputs = false;
		}
	}
		
	IEnumerator VisualEffects ()
	{
	for (int i = 0; i < RayParSys.Length; i++)
	{
	RayParSys[i].startSize = 0.8f;
	// Set the starting color of the particle system
    RayParSys[i].startColor = newColor;
	}

	yield return new WaitForSeconds (0.4f);
		
	for (int i = 0; i < RayParSys.Length; i++)
	{
	RayParSys[i].startSize = 0.5f;
    RayParSys[i].startColor = oldColor;
	}
	}

	private void Update () 
	{
	if (opened)
	{
		if (myTransform.localScale.y < 1)
		{
		for (int i = 0; i < RayLights.Length; i++)
		{
		if (!RayLights[i].activeSelf)
		{
		RayLights[i].SetActive(true);	
		}	
		}
		
		// From scale 0 it takes five frames to reach 1, and the clamp keeps float drift from
		// overshooting.
		s = myTransform.localScale.y + 0.2f;
		
		if (s > 1)
		{
		s = 1;	
		}
		
		myTransform.localScale = new Vector3 (myTransform.localScale.x, s, myTransform.localScale.z);
		}
	}
	
	if (!opened)
	{
		if (myTransform.localScale.y > 0f)
		{
		for (int i = 0; i < RayLights.Length; i++)
		{
		if (RayLights[i].activeSelf)
		{
		RayLights[i].SetActive(false);	
		}	
		}
		
		s = myTransform.localScale.y - 0.2f;
		
		if (s < 0)
		{
		s = 0;	
		}
		
		myTransform.localScale = new Vector3 (myTransform.localScale.x, s, myTransform.localScale.z);
		}
	}
	}
}
