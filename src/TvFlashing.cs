/*
 * Flickers this sprite's alpha each frame to a random value between min and max, copies the colour
 * onto AdditionalObject, and toggles BlinkObject every half second with an optional sound when it
 * turns on. A positive delayShow hides the sprite until the delay ends, then plays the sound if
 * StartPosition is on.
 */
using UnityEngine;

public class TvFlashing : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer AdditionalObject;
	public SpriteRenderer BlinkObject;
	public bool blinkSound;
	[SerializeField]
	private float delayShow;
	public float min = 0.5f;
	public float max = 1f;

	Color newColor;
	SpriteRenderer SpriteRenderer;


	void Start()
	{
		SpriteRenderer = GetComponent<SpriteRenderer>();
		if (delayShow > 0f)
		{
			SpriteRenderer.enabled = false;
			Invoke ("DelayToShow", delayShow);
		}
	}

	void DelayToShow()
	{
		SpriteRenderer.enabled = true;
		if (GameObject.FindGameObjectWithTag("StartPosition").GetComponent<StartPosition>().on)
		{
			audio.Play();
		}
	}
	
	void Update ()
	{
		newColor = SpriteRenderer.color;
		newColor.a = Random.Range(min, max);
		SpriteRenderer.color = newColor;

		if (AdditionalObject != null)
		{
			AdditionalObject.color = newColor;
		}

		if (BlinkObject != null && Time.time > blink)
		{
			blink = Time.time + 0.5f;
			onoff = !onoff;
			BlinkObject.enabled = onoff;
			if (blinkSound && onoff)
			{
				audio.Play();
			}
		}
	}

	bool onoff;
	double blink;
}
