/*
 * Each button instance sends its add string to the level106Controller it references and lights
 * tvLight for 0.3 s. That controller keeps the last four characters received and calls
 * CameraAction.Use the first time they equal answer.
 */
using UnityEngine;
using System.Collections;

public class Level106Controller : MonoBehaviour {
	
	[SerializeField]
	private Level106Controller level106Controller;
	
	[SerializeField]
	private string add;
	
	[SerializeField]
	private SpriteRenderer tvLight;
		
	private bool oneTime;
	private string answer = "0013";
	private string current = "";
	
	[SerializeField]
	private CameraAction CameraAction;

	public void Use () {
		
		level106Controller.Add(add);
		StartCoroutine(TvLight());
	}
	
	public void Add (string i) {
		
		current = current + i;
		// Only the newest four characters are kept, so "abcd" plus "e" becomes "bcde".
		if(current.Length > 4)
			current = current.Substring(current.Length - 4);
		// oneTime makes a match trigger CameraAction only once.
		if(current.Length > 3 && !oneTime) {
			if(current.Substring(current.Length - 4) == answer) {
				oneTime = true;
				CameraAction.Use();
			}
		}
	}
	
	IEnumerator TvLight () {
		tvLight.enabled = true;
		yield return new WaitForSeconds(0.3f);
		tvLight.enabled = false;
	}
}
