/*
 * Activates each firework after its matching delay. All the coroutines start together, so each
 * delay counts from the call to Use, not from the previous firework.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level110Fireworks : MonoBehaviour {

	[SerializeField] GameObject[] Fireworks;
	[SerializeField] float[] Delays;

	public void Use () {
		for (int i = 0; i < Fireworks.Length; i++) {
			StartCoroutine (LateCall (Fireworks[i], Delays[i]));
		}

	}

	IEnumerator LateCall (GameObject go, float d) {
		yield return new WaitForSeconds (d);
		go.SetActive (true);
	}
}
