/*
 * Runs a wall computer that the player works with the Use input while standing at one of three
 * buttons. The first two buttons step a selection through seven entries with wraparound, updating
 * the side screens and the highlighted ball. The third button advances a staged sequence: its
 * first press opens the monitors and starts the boss fight. After Complete1 is called from
 * outside, the next press shows the schema, and from then on the third button operates the
 * platform that matches the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level110Comp : MonoBehaviour {

	[SerializeField] SpriteRenderer Screen0;
	[SerializeField] SpriteRenderer Screen1;
	[SerializeField] SpriteRenderer Screen2;
	[SerializeField] GameObject Schema;
	[SerializeField] Sprite[] Middle;
	[SerializeField] Sprite[] Left;
	[SerializeField] Sprite[] Right;
	[SerializeField] BackgroundFan[] Icons;
	[SerializeField] SpriteRenderer[] Balls;
	[SerializeField] SpriteRenderer[] Buttons;
	[SerializeField] Sprite[] ButtonsSprites;
	[SerializeField] CameraAction CameraAction;
	[SerializeField] LiftHorizontal Platform1;
	[SerializeField] Lift Platform2;
	[SerializeField] LiftHorizontal Platform5;
	[SerializeField] Lift Platform6;
	[SerializeField] LiftHorizontal Platform7;
	[SerializeField] BoxCollider2D checkpoint;

	[SerializeField] Color ballSelected;
	[SerializeField] AudioClip pressSound;
	[SerializeField] AudioClip falseSound;
	[SerializeField] AudioClip keyboard;
	[SerializeField] AudioClip keyboardShort;
	[SerializeField] AudioClip monitorsOut;
	[SerializeField] AudioClip gateStop;

	[SerializeField] BeastController BeastController;

	[HideInInspector] public bool schema;
	[HideInInspector] public bool oneTime1;

	Panel panel;
	Transform activePlayerTransform;

	/// <summary>
	/// i is the selection, from 0 to 6; m picks the sprite for the right-hand screen.
	/// </summary>
	int i;
	int m;
	bool oneTime2 = true;

	void Start () {
		panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent<Panel> ();
	}

	void Update () {
		activePlayerTransform = panel.activePlayerTransform;
	if (!BlockInputs.blockInputs && OperationController.playerActions.Use.WasPressed && activePlayerTransform.GetComponent<PlayerHealth> ().health > 0) {
			// The buttons lie below y 0, in the x ranges -3.93 to -2.43, -2.43 to -0.93 and 0.84
			// to 3.84. The bounds are strict, so standing exactly at -2.43 presses nothing.
			if (activePlayerTransform.position.y < 0F) {
				if (activePlayerTransform.position.x > -3.93F && activePlayerTransform.position.x < -2.43F) {
					Button1 ();
				} else if (activePlayerTransform.position.x > -2.43F && activePlayerTransform.position.x < -0.93F) {
					Button2 ();
				} else {
					if (activePlayerTransform.position.x > 0.84F && activePlayerTransform.position.x < 3.84F) {
						Button3 ();
					}
				}
			}
		}
	}

	void Button1 () {

		if (i > 0) {
			i--;
		} else {
			i = 6;
		}
		SetSprites ();

		StartCoroutine (PressingButton(0));

	}

	void Button2 () {

		if (i < 6) {
			i++;
		} else {
			i = 0;
		}
		SetSprites ();

		StartCoroutine (PressingButton(1));
		
	}

	void Button3 () {
		if (!oneTime1) {
			oneTime1 = true;
			Open0 ();
		} else if (!oneTime2) {
			oneTime2 = true;
			Schema0 ();
		} else {
			AudioSource.PlayClipAtPoint (keyboardShort, transform.position);
		}
		// This check comes after the stage step, so the press that starts Schema0 moves no
		// platform, because schema only turns true in Schema3. Entries 2 and 3 have no platform
		// and are refused.
		if (schema) {
			if (i == 2 || i == 3) {
				AudioSource.PlayClipAtPoint (falseSound, transform.position);
			} else {
				if (i == 0) {
					Platform1.Use ();
				} else if (i == 1) {
					Platform2.Use ();
				} else if (i == 4) {
					Platform5.Use ();
				} else if (i == 5) {
					Platform6.Use ();
				} else if (i == 6) {
					Platform7.Use ();
				}
			}
		}

		StartCoroutine (PressingButton(2));

	}

	void SetSprites () {
		// A negative x scale mirrors Screen1, so the scale is reset to 1,1 before the sprite is
		// shown.
		if (Screen1.transform.localScale.x < 0) {
			Screen1.transform.localScale = new Vector2 (1, 1);
		}
		Screen1.sprite = Left [i];
		// Entries 2 and 3, which have no platform, show Right[0]; 1 and 5, the Lift platforms,
		// show Right[1]; 0, 4 and 6, the horizontal ones, show Right[2].
		if (i == 2 || i == 3) {
			m = 0;
		} else if (i == 1 || i == 5) {
			m = 1;
		} else {
			m = 2;
		}
		Screen2.sprite = Right [m];

		// The loop's i shadows the field, so this.i is the selection, and that ball gets
		// ballSelected.
		for (int i = 0; i < Balls.Length; i++) {
			Balls[i].color = Color.white;
			if (i == this.i) {
				Balls[this.i].color = ballSelected;
			}
		}
	}

	IEnumerator PressingButton (int b) {
		AudioSource.PlayClipAtPoint (pressSound, transform.position);
		// ButtonsSprites holds the three raised sprites at 0 to 2 and their pressed forms at 3 to
		// 5; the pressed form is shown for 0.18 s.
		Buttons[b].sprite = ButtonsSprites[b + 3];
		yield return new WaitForSeconds (0.18F);
		Buttons[b].sprite = ButtonsSprites[b];
	}

	void Open0 () {
		AudioSource.PlayClipAtPoint (keyboard, transform.position);
		// In the opening chain, the screen lights 1 s after the keyboard sound, the monitors
		// animate 0.6 s later, and the boss fight starts 2 s after that.
		Invoke ("Open1", 1F);
	}

	void Open1 () {
		Screen0.sprite = Middle [0];
		audio.Play ();
		Invoke ("Open2", 0.6F);
	}

	void Open2 () {
		GetComponent<Animator> ().SetTrigger ("Open");
		AudioSource.PlayClipAtPoint (monitorsOut, transform.position);
		Invoke ("BossOn", 2.0F);
	}

	void BossOn () {
		BeastController.StartFight ();
	}

	public void BossOff () {
		Complete0 ();
	}

	void Complete0 () {
		CameraAction.Use ();
	}

	public void Complete1 () {
		Icons [0].enabled = false;
		Icons [1].enabled = false;
		Screen0.sprite = Middle [1];
		audio.Play ();
		Screen0.GetComponent<TvFlashing> ().BlinkObject = Screen0;
		// Clearing oneTime2 unlocks the schema stage for the next press of the third button.
		oneTime2 = false;
	}

	void Schema0 () {
		Screen0.GetComponent<TvFlashing> ().BlinkObject = null;
		// The renderer is switched back on once flashing is detached, in case it was left off.
		Screen0.GetComponent<Renderer> ().enabled = true;
		AudioSource.PlayClipAtPoint (keyboard, transform.position);
		Invoke ("Schema1", 1F);
	}

	void Schema1 () {
		Screen0.sprite = Middle [2];
		audio.Play ();
		Invoke ("Schema2", 0.8F);
	}

	void Schema2 () {
		Icons [0].gameObject.SetActive (false);
		Icons [1].gameObject.SetActive (false);
		Screen1.gameObject.SetActive (true);
		Screen2.gameObject.SetActive (true);
		audio.Play ();
		Invoke ("Schema3", 0.8F);
	}

	void Schema3 () {
		Schema.SetActive (true);
		AudioSource.PlayClipAtPoint (gateStop, transform.position);
		schema = true;
		Invoke ("Schema4", 1F);
	}

	void Schema4 () {
		// schema was set in Schema3 1 s before this checkpoint collider is enabled.
		checkpoint.enabled = true;
	}
}
