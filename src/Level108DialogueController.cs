/*
 * Plays a level's opening line when the start position is on, then five trigger lines from
 * LateUpdate while unpaused, each latched by its own bool. The vintage-drop line also uses Invoke
 * to schedule a follow-up by name 25 s later.
 */
using UnityEngine;

public class Level108DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private Level108VintageDrop Level108VintageDrop;
	[SerializeField]
	private Tower Tower;
	[SerializeField]
	private Lift Lift;
	[SerializeField]
	private Door Door;
	[SerializeField]
	private Level108Controller Level108Controller;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private PlayerHealth PlayerHealth;
	private bool s01;
	private bool s03;
	private bool s04;
	private bool s05;
	private bool s06;

	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		PlayerHealth = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player1.GetComponent <PlayerHealth> ();
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			Dialogue.Speak (8, 0, 3f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			if (!s01)
				if (Level108VintageDrop.oneTime)
				S01 ();
			
			if (!s03)
				if (Tower.dead)
					S03 ();
			
			if (!s04)
				if (Lift.liftMoving)
					S04 ();
			
			if (!s05)
				if (!Door.onDuty)
					S05 ();
			
			if (!s06)
				if (Level108Controller.oneTime2)
					S06 ();
			}
		}
		
	void S01 ()
		{
		Dialogue.Speak (8, 1, 1f);
		s01 = true;
		// Renaming S02 breaks this string-based call without a compile error.
		Invoke ("S02", 25f);
		}
	
	void S02 ()
		{
		// S02 runs once for each S01 call and speaks only if player1 is still alive at that
		// moment.
		if (PlayerHealth.health > 0)
			Dialogue.Speak (8, 2, 0f);
		}
		
	void S03 ()
		{
		Dialogue.Speak (8, 3, 8f);
		s03 = true;
		}
		
	void S04 ()
		{
		Dialogue.Speak (8, 4, 1.6f);
		s04 = true;
		}
		
	void S05 ()
		{
		Dialogue.Speak (8, 5, 2f);
		s05 = true;
		}
		
	void S06 ()
		{
		Dialogue.Speak (8, 6, 2f);
		s06 = true;
		}
	}
