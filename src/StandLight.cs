/*
 * Blinks a light between two sprites every half second, playing the AudioSource each time it shows
 * lights[1], until Use fixes it on lights[2], releases the linked Cutout and beeps.
 */
using UnityEngine;

public class StandLight : MonoBehaviour
{
	private bool blinking = true;
	private bool startBlink;
	[SerializeField]
	private Sprite[] lights;
	private SpriteRenderer SpriteRenderer;
	[SerializeField]
	private Cutout Cutout;

	[SerializeField]
	private AudioClip beep;

	void Start()
	{
		SpriteRenderer = GetComponent<SpriteRenderer>();	
	}

	void Update ()
	{
		if (blinking)
		{
			Blink ();
		}
	}

	public void Use ()
	{
		blinking = false;
		SpriteRenderer.sprite = lights[2];
		Cutout.blockUse = false;
		AudioSource.PlayClipAtPoint(beep, transform.position);
	}

	/// <summary>
	/// Time of the next switch; it starts at 0, so the first Update switches at once.
	/// </summary>
	double blink;

	void Blink()
	{
		if (startBlink && Time.time > blink
			|| !startBlink && Time.time > blink)
		{
			blink = Time.time + 0.5;
			
			if (SpriteRenderer.sprite == lights[0])
			{
				SpriteRenderer.sprite = lights[1];
				audio.Play();
			}
			else
			{
				SpriteRenderer.sprite = lights[0];
			}
		}
	}
}
