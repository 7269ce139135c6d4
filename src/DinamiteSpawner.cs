/*
 * Drops dynamite when player one passes within 2 units horizontally of this object. Update checks
 * the distance each frame and starts the Drop coroutine. Drop takes a copy from the pool at
 * pointTrs, plays an optional sound and blocks further drops for a random 1 to 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class DinamiteSpawner : MonoBehaviour 
{
	[SerializeField]
	GameObject dinamitePool;
	[SerializeField]
	private Transform pointTrs;
	
	private Transform myTransform;
	private GameObject player1;
	private Transform player1Transform;
	[SerializeField]
	private AudioClip bombsAway;
	
	private float distance;
	private float dropTimeMin = 1f;
	private float dropTimeMax = 3f;
	private bool drop = true;
	
	private void Start()
	{
		player1 = GameObject.FindWithTag("Panel").GetComponent<Panel>().player1;
		myTransform = transform;
		player1Transform = GameObject.FindWithTag("Panel").GetComponent<Panel>().player1.transform;
	}
	
	private void Update()
	{
		if(player1.activeSelf && drop)
		{
			// Only the x distance counts, so a player far above or below still triggers a drop.
			distance = Mathf.Abs(player1Transform.position.x - myTransform.position.x);
			if(distance < 2f)
			{
				StartCoroutine("Drop");
			}
		}	
	}
	
	private IEnumerator Drop()
	{
		// Cleared before the wait so Update starts no second coroutine while this one is waiting.
		// It is set back once the delay ends.
		drop = false;
		
		dinamitePool.GetComponent<DinamitePool>().ActivateDinamites(pointTrs.position);
		
		if(bombsAway != null)
		{
			AudioSource.PlayClipAtPoint(bombsAway, myTransform.position);
		}
		
		yield return new WaitForSeconds(Random.Range(dropTimeMin, dropTimeMax));
		drop = true;
	}
}
