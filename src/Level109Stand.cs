/*
 * Spins the three slot cylinders when used, and runs a looping sound and a blinking green light
 * while any of them turns. Each accepted use shows the next of five green sprites, then none; once
 * the stand is disallowed, a use only plays a refusal sound.
 */
using UnityEngine;

public class Level109Stand : MonoBehaviour {

	[SerializeField] Level109Cylinder slot1;
	[SerializeField] Level109Cylinder slot2;
	[SerializeField] Level109Cylinder slot3;

	[SerializeField] SpriteRenderer green;
	[SerializeField] Sprite[] greenSprites;
	[SerializeField] AudioClip falseSound;

	[HideInInspector] public bool allowed = true;
	int g;

	bool startBlink;
	double blink;
	bool onoff;


	void Update () {
		if ((slot1.rotate && !audio.isPlaying) || (slot2.rotate && !audio.isPlaying) || (slot3.rotate && !audio.isPlaying)) {
			startBlink = true;
			audio.Play ();
		} else if (!slot1.rotate && !slot2.rotate && !slot3.rotate && audio.isPlaying) {
			startBlink = false;
			audio.Stop ();
		}
		// After the spinning ends, the light toggles only while it is visible, so the blinking
		// stops with the light hidden.
		if ((startBlink && Time.time > blink) || (!startBlink && Time.time > blink && green.GetComponent<Renderer> ().enabled)) {
			blink = Time.time + 0.5;
			onoff = !onoff;
			green.GetComponent<Renderer> ().enabled = onoff;
		}
	}

	public void Use () {
		// A use while any cylinder still turns is ignored silently.
		if (allowed && !slot1.rotate && !slot2.rotate && !slot3.rotate) {
			slot1.UseAction ();
			slot2.UseAction ();
			slot3.UseAction ();
			if (g < 5) {
				green.sprite = greenSprites [g];
			} else {
				green.sprite = null;
			}
			g++;
		} else if (!allowed) {
			AudioSource.PlayClipAtPoint (falseSound, transform.position);
		}
	}
}
