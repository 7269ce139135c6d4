/*
 * Makes the attached Image flicker by setting its alpha to a random value between `min` and `max`
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoFlashing : MonoBehaviour
{

	Color newColor;
	public float min = 0.5f;
	public float max = 1.0f;
	
	void Update ()
	{
		newColor = GetComponent<Image> ().color;
		newColor.a = Random.Range (min, max);
		GetComponent<Image> ().color = newColor;

	}
}
