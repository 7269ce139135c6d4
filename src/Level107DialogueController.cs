/*
 * Voices a level's lines from LateUpdate while unpaused, most of them latched once by a bool. The
 * pirate section watches for the Pirate object becoming active and alternates two intro lines on
 * each activation. It also resets the health-based flags so a new fight can replay them; the whole
 * section is skipped once Pirate is null.
 */
using UnityEngine;

public class Level107DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private Door Door;
	[SerializeField]
	private AudioSource map2;
	[SerializeField]
	private Transform helm;
	[SerializeField]
	private Lift Lift;
	[SerializeField]
	private Pilot Pirate;
	private Panel Panel;
	private Transform activePlayerTransform;
	private Transform player2;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private bool s01;
	private bool s02;
	private bool s03;
	private bool s04;
	private bool s05;
	private bool s08;
	private bool s09;
	private bool s10Allowed;
	private bool s10;
	private bool s11;
	private bool oneTime;
	private bool evenCircle;
	
	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		Panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ();
		player2 = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player2.transform;
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			Dialogue.Speak (7, 0, 2.2f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			activePlayerTransform = Panel.activePlayerTransform;
			
			// This fires when player2 is left of x -33 and above y -5, or as soon as map2 starts
			// playing.
			if (!s01)
				if ((player2.position.x < -33f && player2.position.y > -5f) || map2.isPlaying)
					S01 ();
					
			if (!s02)
				if (!Door.onDuty)
					S02 ();
			
			if (!s03)
				if (helm.localEulerAngles.z > 1f)
					S03 ();
			
			if (!s04)
				if (Lift.liftMoving)
					S04 ();
			
			if (!s05)
				if (activePlayerTransform.localPosition.x > 47f)
					S05 ();
			
			if (Pirate != null)
				{
				if (Pirate.gameObject.activeSelf && !oneTime)
					{
					oneTime = true;
					if (!evenCircle)
						S06 ();
					else
						S07 ();
					if (!evenCircle)
						s08 = false;
					s09 = false;
					s10Allowed = false;
					s10 = false;
					evenCircle = !evenCircle;
					}
				else if (!Pirate.gameObject.activeSelf && oneTime)
					oneTime = false;
				
				if (!s08)
					if (Pirate.HP < 9f)
						S08 ();
				
				if (!s09)
					if (Pirate.HP < 5)
						S09 ();
						
				// S10 needs HP to fall below 5, climb back above 5, then drop below 4; for example
				// 4, then 6, then 3.
				if (s09)
					if (Pirate.HP > 5)
						s10Allowed = true;
															
				if (!s10)
					if (s10Allowed)
						if (Pirate.HP < 4f)
							S10 ();
				
				if (!s11)
					if (Pirate.HP == 0)
						S11 ();
				}
			}
		}
		
	void S01 ()
		{
		Dialogue.Speak (7, 1, 2f);
		s01 = true;
		}
		
	void S02 ()
		{
		Dialogue.Speak (7, 2, 2f);
		s02 = true;
		}
		
	void S03 ()
		{
		Dialogue.Speak (7, 3, 1f);
		s03 = true;
		}
		
	void S04 ()
		{
		Dialogue.Speak (7, 4, 4f);
		s04 = true;
		}
		
	void S05 ()
		{
		// s05 is set even when the player is dead here, so in that case the line is skipped for
		// good rather than retried.
		if (activePlayerTransform.GetComponent <PlayerHealth> ().health > 0)
			Dialogue.Speak (7, 5, 1f);
		s05 = true;
		}
		
	void S06 ()
		{
		Dialogue.Speak (7, 6, 2f);
		}
		
	void S07 ()
		{
		Dialogue.Speak (7, 7, 2);
		}
		
	void S08 ()
		{
		Dialogue.Speak (7, 8, 5f);
		s08 = true;
		}
		
	void S09 ()
		{
		Dialogue.Speak (7, 9, 1f);
		s09 = true;
		}
		
	void S10 ()
		{
		Dialogue.Speak (7, 10, 1f);
		s10 = true;
		}
		
	void S11 ()
		{
		Dialogue.Speak (7, 11, 2f);
		s11 = true;
		}
	}
