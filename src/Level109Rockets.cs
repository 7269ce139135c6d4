/*
 * Drives a three-cylinder slot machine. Each time all the cylinders come to rest, it fires rockets
 * according to where they stopped, and after enough spins it reveals three dice, starts the
 * cylinder cards blinking and disables the stand. Update detects each stop through allow and keeps
 * the dice inside their track every frame. Blinking runs until the Lift first moves, which puts
 * the cards back on their first textures for good.
 */
using UnityEngine;

public class Level109Rockets : MonoBehaviour {

	[SerializeField] GameObject[] slots;
	[SerializeField] Transform[] DiceTrs;
	[SerializeField] Rigidbody2D rocket;
	[SerializeField] CameraAction CameraAction;
	[SerializeField] Level109Stand Level109Stand;
	[SerializeField] GameObject[] Symbols;
	[SerializeField] AudioClip symbolsSound;

	/// <summary>
	/// Starts at -1, so the first stop seen counts as 0 and the dice sequence fires on the sixth
	/// stop, when the count reaches 5.
	/// </summary>
	[HideInInspector] public int spinTimes = -1;
	Level109Cylinder slot1Cl;
	Level109Cylinder slot2Cl;
	Level109Cylinder slot3Cl;

	float speed = 13;

	float pos;
	int r;
	bool allow = true;

	[SerializeField] Material[] Cylinders;
	[SerializeField] Texture[] CylinderTexture1;
	[SerializeField] Texture[] CylinderTexture2;
	[SerializeField] Texture[] CylinderTexture3;
	[SerializeField] AudioClip beep;
	[SerializeField] Lift Lift;
	bool liftUsed;
	bool cardBlink;
	double blink;
	bool onoff = true;

	void Start () {
		slot1Cl = slots [0].GetComponent<Level109Cylinder> ();
		slot2Cl = slots [1].GetComponent<Level109Cylinder> ();
		slot3Cl = slots [2].GetComponent<Level109Cylinder> ();
		CardBlackAndWhite ();
	}

	void Update () {
		if (!slot1Cl.rotate && !slot2Cl.rotate && !slot3Cl.rotate) {
			// allow is cleared on a stop and set again while any cylinder turns, so CountRockets
			// runs once per stop rather than on every idle frame.
			if (allow) {
				allow = false;
				r = 0;
				CountRockets ();
			}
		} else {
			allow = true;
		}

		if (!liftUsed && Lift.liftMoving) {
			liftUsed = true;
			cardBlink = false;
			CardBlackAndWhite ();
		}

		if (cardBlink && !liftUsed) {
			CardBlinking ();
		}
		Blockers ();
	}

	void CardBlinking () {
		// Alternates every 0.5 s between the first and second texture of each cylinder, beeping on
		// each switch to the second.
		if (Time.time > blink) {
			blink = Time.time + 0.5;
			onoff = !onoff;
			if (onoff) {
				Cylinders [0].mainTexture = CylinderTexture1 [0];
				Cylinders [1].mainTexture = CylinderTexture2 [0];
				Cylinders [2].mainTexture = CylinderTexture3 [0];
			} else {
				Cylinders [0].mainTexture = CylinderTexture1 [1];
				Cylinders [1].mainTexture = CylinderTexture2 [1];
				Cylinders [2].mainTexture = CylinderTexture3 [1];
				AudioSource.PlayClipAtPoint (beep, transform.position, audio.volume - 0.6F);
			}
		}
	}

	void CardBlackAndWhite () {
		Cylinders [0].mainTexture = CylinderTexture1 [0];
		Cylinders [1].mainTexture = CylinderTexture2 [0];
		Cylinders [2].mainTexture = CylinderTexture3 [0];
	}

	void Blockers () {
		for (int i = 0; i < DiceTrs.Length; i++) {
			if (DiceTrs [i] != null) {
				// Clamps each die's x to the range 10.68 to 31.11 and stops it at the edge; dice
				// that are already destroyed are skipped.
				if (DiceTrs [i].position.x < 10.68F) {
					DiceTrs [i].GetComponent<Rigidbody2D>().velocity = Vector3.zero;
					DiceTrs [i].position = new Vector3 (10.68F, DiceTrs [i].position.y, DiceTrs [i].position.z);
				} else if (DiceTrs [i].position.x > 31.11F) {
					DiceTrs[i].GetComponent<Rigidbody2D>().velocity = Vector3.zero;
					DiceTrs [i].position = new Vector3 (31.11F, DiceTrs [i].position.y, DiceTrs [i].position.z);
				}
			}
		}
	}

	void CountRockets () {
		spinTimes++;
		if (spinTimes == 5) {
			Dice ();
		}
		for (int i = 0; i < slots.Length; i++) {
			Level109Cylinder CylinderInSlot = slots [i].GetComponent<Level109Cylinder>();
			// Each cylinder adds rockets by its resting angle: -108 or -288 adds one, -144 or -324
			// adds two, -180 or -360 adds three, and any other angle adds none. For example, stops
			// at -108, -144 and -360 give six rockets, launched 0.7 s apart from 0 to 3.5 s.
			if (CylinderInSlot.iRotation == -108 || CylinderInSlot.iRotation == -288) {
				r++;
			} else if (CylinderInSlot.iRotation == -144 || CylinderInSlot.iRotation == -324) {
				r += 2;
			} else if (CylinderInSlot.iRotation == -180 || CylinderInSlot.iRotation == -360) {
				r += 3;
			}
		}
		for (int i = 0; i < r; i++) {
			Invoke ("Rockets", 0.7F * i);
		}
	}

	void Rockets () {
		// Random.Range with int bounds never returns 2, so each rocket takes one of two lanes, at
		// y -2.9 or -1.4, and flies left from x 44.
		int Q = Random.Range (0, 2);
		if (Q == 0) {
			pos = -2.9F;
		} else {
			pos = -1.4F;
		}

		Rigidbody2D clone = Instantiate (rocket, new Vector3 (44F, pos, 00F), Quaternion.Euler (new Vector3 (0, 0, 180))) as Rigidbody2D;
		clone.velocity = new Vector2 (-speed, 0);

		audio.Play ();
	}

	void Dice () {
		// The dice appear at 1, 1.6 and 2.2 s and blinking begins at 4.2 s, while the stand stops
		// accepting spins at once.
		CameraAction.Use ();
		Invoke ("Dice1", 1F);
		Invoke ("Dice5", 1.6F);
		Invoke ("Dice6", 2.2F);
		Invoke ("StartCardBlinking", 4.2F);
		Level109Stand.allowed = false;
	}

	public void DiceOn () {
	for (int i = 0; i < Symbols.Length; i++) {
			if (Symbols [i] != null) {
				Symbols [i].SetActive (true);
			}
		}
		AudioSource.PlayClipAtPoint (symbolsSound, transform.position);
	}

	void Dice1 () {
		DiceTrs [0].gameObject.SetActive (true);
	}
	void Dice5 () {
		DiceTrs [1].gameObject.SetActive (true);
	}
	void Dice6 () {
		DiceTrs [2].gameObject.SetActive (true);
	}
	void StartCardBlinking () {
		cardBlink = true;
	}
}
