/*
 * Drives a level's voice lines from per-frame checks in LateUpdate, each latched by a bool so it
 * plays once, and Start speaks the opening only when the start position is on. S01 retries on
 * every unpaused frame until some ball is active, then a delayed follow-up picks one of two lines
 * from the player's state.
 */
using UnityEngine;

public class Level102DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private GameObject[] Balls;
	[SerializeField]
	private GameObject keyPadUi;
	[SerializeField]
	private KeyPad KeyPad;
	[SerializeField]
	private Door Door;
	private Transform player1;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private bool s01; 
	private bool s04;
	private bool s05;
	private bool s06;
	private bool s07;
	private bool ghostActivated;
	
	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		player1 = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player1.transform;
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			Dialogue.Speak (2, 0, 1f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			if (!s01)
				S01 ();
			
			if (!s04)
				if (player1.position.x > 37.8f)
					if (player1.position.x < 46f)
						S04 ();
			
			// This fires on the first nonempty entry that is neither of the two codes checked
			// here, and only while the keypad UI is shown.
			if (!s05)
				if (keyPadUi.activeSelf && KeyPad.lastEntered != string.Empty && KeyPad.lastEntered != "557" && KeyPad.lastEntered != "986")
					S05 ();
			
			if (!s06)
				if (s05 && KeyPad.lastEntered == "557")
					S06 ();
			
			if (!s07)
				if (!Door.onDuty)
					S07 ();
			}
		}
		
	void S01 ()
		{
		// The first active ball speaks and schedules S02S03; the pass ends there.
		for (int n=0; n<Balls.Length; n++)
			if (Balls [n] != null && Balls [n].activeSelf)
				{
				Dialogue.Speak (2, 1, 0.2f);
				s01 = true;
				// The ghost state is captured now so S02S03 can tell whether it was switched off
				// during the 1.4 s wait.
				ghostActivated = player1.GetComponent <GhostButton> ().ghost;
				Invoke ("S02S03", 1.4f);
				break;
				}
		}
		
	void S02S03 ()
		{
		if (player1.GetComponent <PlayerHealth> ().health == 0 || (ghostActivated && !player1.GetComponent <GhostButton> ().ghost))
			Dialogue.Speak (2, 2, 0.4f);
		else
			Dialogue.Speak (2, 3, 0f);
		}
		
	void S04 ()
		{
		Dialogue.Speak (2, 4, 1f);
		s04 = true;
		}
		
	void S05 ()
		{
		Dialogue.Speak (2, 5, 0.8f);
		s05 = true;
		}
		
	void S06 ()
		{
		Dialogue.Speak (2, 6, 0.4f);
		s06 = true;
		}
		
	void S07 ()
		{
		Dialogue.Speak (2, 7, 0.4f);
		s07 = true;
		}
	}
