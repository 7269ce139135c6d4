/*
 * Voices a level's lines from per-frame checks in LateUpdate while unpaused. The hatch handling
 * detects each false-to-true change of Hatch.oneTime. It alternates between two lines on
 * successive changes and re-arms the cable warning S05 each time.
 */
using UnityEngine;

public class Level104DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private ParticleSystem Waves;
	[SerializeField]
	private KeyPad KeyPad;
	[SerializeField]
	private Hatch Hatch;
	[SerializeField]
	private Cable Cable;
	[SerializeField]
	private CableController CableController;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private PlayerHealth PlayerHealth;
	private bool s01;
	private bool s02;
	private bool s05;
	private bool s07;
	private bool oneTime;
	private bool evenCircle;

	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		PlayerHealth = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player1.GetComponent <PlayerHealth> ();
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			Dialogue.Speak (4, 0, 1f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			if (!s01)
				if (Waves.isPlaying)
					S01 ();
			
			if (!s02)
				if (KeyPad.lastEntered == "467") 
					S02 ();
			
			if (!oneTime)
				if (Hatch.oneTime)
					{
					oneTime = true;
					// Odd rising edges (first, third and so on) play S03 and even ones play S06,
					// because evenCircle flips after each edge.
					if (!evenCircle)
						S03 (); 
					else
						S06 ();
					s05 = false;
					evenCircle = !evenCircle;
					}
			
			// Clearing oneTime once the hatch flag drops lets the next rising edge be seen.
			if (oneTime)
				if (!Hatch.oneTime)
					oneTime = false;

			// This plays once per hatch cycle, only while the player is alive, Cable.HP is below
			// 21 and nothing is speaking.
			if (!s05)
				if (PlayerHealth.health > 0)
					if (Cable.HP < 21)
						if (!Dialogue.audio.isPlaying) 
							S05 ();
			
			if (!s07)
				if (Cable.dead)
					S07 ();
			}
		}
		
	void S01 ()
		{
		Dialogue.Speak (4, 1, 1.6f);
		s01 = true;
		}
		
	void S02 ()
		{
		Dialogue.Speak (4, 2, 1.6f);
		s02 = true;
		}
		
	void S03 ()
		{
		Dialogue.Speak (4, 3, 2.2f);
		// S04 runs 7.8 s later and speaks only if the cable object is still active then.
		Invoke ("S04", 7.8f);
		}
		
	void S04 ()
		{
		if (Cable.gameObject.activeSelf)
			Dialogue.Speak (4, 4, 0f);
		}
		
	void S05 ()
		{
		Dialogue.Speak (4, 5, 0f);
		s05 = true;
		}
		
	void S06 ()
		{
		Dialogue.Speak (4, 6, 2.2f);
		}
		
	void S07 ()
		{
		Dialogue.Speak (4, 7, 1.6f);
		s07 = true;
		}
	}
