/*
 * Plays numbered Dialogue lines in response to level events polled in LateUpdate: the comp flag,
 * the beast's HP reaching 20, 10 and zero, player positions while the schema flag is set, the
 * leaf, helper countdown and finish flags. Each line has a bool flag so it plays at most once, and
 * nothing is checked while the game is paused. A PlayerPrefs toggle alternates between two opening
 * lines on successive runs of Start.
 */
using UnityEngine;

public class Level110DialogueController : MonoBehaviour {
	[SerializeField]
	private Beast Beast;
	[SerializeField]
	private Level110Comp Level110Comp;
	[SerializeField]
	private Level110Leaf Level110Leaf;
	[SerializeField]
	private HelperCountdown HelperCountdown;
	[SerializeField]
	private Level110Finish Level110Finish;
	Transform player1;

	Dialogue Dialogue;
	Pauser Pauser;
	bool s01;
	bool s03;
	bool s04;
	bool s05;
	bool s06;
	bool s07;
	bool s08;
	bool s09;
	bool s10;
	bool s11;
	bool s12;
	bool s13;

	bool evenCircle;

	void Start () {
		Dialogue = GameObject.FindGameObjectWithTag("Dialogue").GetComponent<Dialogue>();
		
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;

		Pauser = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().pauser.GetComponent<Pauser>();

		// The introductory line plays only when StartPosition is on.
		if(GameObject.FindGameObjectWithTag("StartPosition").GetComponent<StartPosition>().on == true) {
			Dialogue.Reference();
			Dialogue.Speak(10, 0, 1f);
		}

		// A missing key or a stored 0 gives false and stores 1; the next run reads 1, gives true
		// and stores 0.
		if(PlayerPrefs.GetInt("Level110EvenCircle", 0) == 0) {
			evenCircle = false;
			PlayerPrefs.SetInt("Level110EvenCircle", 1);
		}
		else {
			evenCircle = true;
			PlayerPrefs.SetInt("Level110EvenCircle", 0);
		}
	}

	void LateUpdate () {
		if(!Pauser.paused) {

			// Both flags are tested, so only one of the two opening lines ever plays.
			if(Level110Comp.oneTime1 == true && s01 == false && s03 == false) {
				if(evenCircle == false) {
					S01();
				}
				else {
					S03();
				}
			}

			// These are exact matches, so the line plays only if HP equals 20 or 10 during some
			// frame.
			if(s04 == false && Beast.HP == 20) {
				S04();
			}
			if(s05 == false && Beast.HP == 10) {
				S05();
			}
			if(s06 == false && Beast.HP <= 0) {
				S06();
			}

			// This waits until the current dialogue audio has finished and the player is active.
			if(s07 == false && Level110Comp.schema == true && Dialogue.audio.isPlaying == false && player1.gameObject.activeSelf == true) {
				S07();
			}
			if(s08 == false && Level110Comp.schema == true) {
				// The line plays when the player is in the area with x between 4 and 10.5 and y
				// above 6.6.
				if (player1.position.x > 4f) {
					if (player1.position.x < 10.5f) {
						if (player1.position.y > 6.6f) {
							S08();
						}
					}
				}
			}
			if(s09 == false && Level110Comp.schema == true) {
				if (player1.position.x > -10.9f) {
					if (player1.position.x < -8.5f) {
						if (player1.position.y > 7.6f) {
							S09();
						}
					}
				}
			}

			if(s10 == false && Level110Leaf.oneTime == true) {
				S10();
			}

			if(s11 == false && HelperCountdown.finishCountdown == true) {
				S11();
			}
			// Either helper outcome triggers the same line.
			if(s12 == false && HelperCountdown.finishAfterHelp == true || s12 == false && HelperCountdown.stopCountdown == true) {
				S12();
			}

			if(s13 == false && Level110Finish.oneTime == true) {
				S13();
			}
		}
	}

	void S01 () {
		Dialogue.Speak(10, 1, 3f);
		s01 = true;
		// S02 has no flag of its own; only this call schedules it, 10 s later.
		Invoke("S02", 10f);
	}

	void S02 () {
		Dialogue.Speak(10, 2, 0f);
	}

	void S03 () {
		Dialogue.Speak(10, 3, 3f);
		s03 = true;
	}

	void S04 () {
		Dialogue.Speak(10, 4, 1f);
		s04 = true;
	}

	void S05 () {
		Dialogue.Speak(10, 5, 1f);
		s05 = true;
	}

	void S06 () {
		Dialogue.Speak(10, 6, 2.6f);
		s06 = true;
	}

	void S07 () {
		Dialogue.Speak(10, 7, 3.6f);
		s07 = true;
	}

	void S08 () {
		Dialogue.Speak(10, 8, 2f);
		s08 = true;
	}
	void S09 () {
		Dialogue.Speak(10, 9, 1.6f);
		s09 = true;
	}
	void S10 () {
		Dialogue.Speak(10, 10, 1.6f);
		s10 = true;
	}

	void S11 () {
		Dialogue.Speak(10, 11, 1f);
		s11 = true;
	}

	void S12 () {
		Dialogue.Speak(10, 12, 3f);
		s12 = true;
	}

	void S13 () {
		Dialogue.Speak(10, 13, 0f);
		s13 = true;
		// S14 follows 6.6 s after S13 and is reached only through this invoke.
		Invoke("S14", 6.6f);
	}

	void S14 () {
		Dialogue.Speak(10, 14, 0f);
	}

}
