/*
 * When the panel's player1 enters the trigger, loads levelName one second later; oneTime stops
 * repeat entries from starting a second load.
 */
using UnityEngine;
using System.Collections;

public class ChangeLevel : MonoBehaviour 
{
	[SerializeField]
	private string levelName;
	
	GameObject player1;
	
	private bool oneTime;
	
	void Start ()
	{
	player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1;
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{	
		if (col.gameObject == player1 && !oneTime)
		{
		oneTime = true;
		StartCoroutine ("LoadLevel");
		}
	}
	
	IEnumerator LoadLevel ()
	{
		yield return new WaitForSeconds (1);
		Application.LoadLevel (levelName);
	}
}
