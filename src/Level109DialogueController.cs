/*
 * Plays a level's lines from LateUpdate while unpaused, each behind its own bool so it fires once.
 * Four triggers match Level109Rockets.spinTimes by exact value, and two read the white bar's
 * vertical scale as it shrinks past thresholds. The rest follow lift, power, transition and cutout
 * flags. S04 also schedules a subtitles-only message.
 */
using UnityEngine;

public class Level109DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private Tower Tower;
	[SerializeField]
	private Level109Rockets Level109Rockets;
	[SerializeField]
	private Lift Lift;
	[SerializeField]
	private Level109Power Level109Power;
	[SerializeField]
	private Transition Transition;
	[SerializeField]
	private LiftHorizontal Lift2;
	[SerializeField]
	private Cutout Cutout;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private bool s01;
	private bool s02t1;
	private bool s02t2;
	private bool s03;
	private bool s04;
	private bool s05;
	private bool s06;
	private bool s07;
	private bool s08;
	private bool s09;
	private bool s10;
	private bool s11;

	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			Dialogue.Speak (9, 0, 1f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			if (!s01)
				if (Tower.dead)
					if (!Dialogue.audio.isPlaying)
						S01 ();
			
			// Each spin count is matched exactly, so if spinTimes jumps past a value between
			// frames, that value's line is skipped.
			if (!s02t1)
				if (Level109Rockets.spinTimes == 1)
					S02t1 ();
			
			if (!s02t2)
				if (Level109Rockets.spinTimes == 2)
					S02t2 ();
			
			if (!s03)
				if (Level109Rockets.spinTimes == 3)
					S03 ();
			
			if (!s04)
				if (Level109Rockets.spinTimes == 4)
					S04 ();
			
			if (!s05)
				if (Lift.liftMoving)
					S05 ();
			
			if (!s06)
				if (Level109Power.white.localScale.y < 0.6f)
					S06 ();
			
			if (!s07)
				if (Level109Power.white.localScale.y < 0.25f)
					if (!Dialogue.audio.isPlaying)
						S07 ();
			
			if (!s08)
				if (Level109Power.done)
					S08 ();
			
			if (!s09)
				if (Transition.oneTime)
					S09 ();
			
			if (!s10)
				if (!Cutout.blockUse)
					if (!Dialogue.audio.isPlaying)
						S10 ();
			
			if (!s11)
				if (Lift2.liftMoving)
					S11 ();
			}
		}
		
	void S01 ()
		{
		Dialogue.Speak (9, 1, 1.6f);
		s01 = true;
		}
		
	void S02t1 ()
		{
		// S02t1 and S02t2 speak the same line, so it plays on both the first and second spin; the
		// two separate flags let it fire twice.
		Dialogue.Speak (9, 2, 1f);
		s02t1 = true;
		}
		
	void S02t2 ()
		{
		Dialogue.Speak (9, 2, 1f);
		s02t2 = true;
		}
		
	void S03 ()
		{
		Dialogue.Speak (9, 3, 1f);
		s03 = true;
		}
		
	void S04 ()
		{
		Dialogue.Speak (9, 4, 1f);
		s04 = true;
		// Invoke calls by name, so SubtitlesOnly must keep this exact method name.
		Invoke ("SubtitlesOnly", 7f);
		}
	
	void SubtitlesOnly ()
		{
		Dialogue.SubtitlesOnly ("l109ss", 8f);
		}
		
	void S05 ()
		{
		Dialogue.Speak (9, 5, 1.6f);
		s05 = true;
		}
		
	void S06 ()
		{
		Dialogue.Speak (9, 6, 0f);
		s06 = true;
		}
		
	void S07 ()
		{
		Dialogue.Speak (9, 7, 0f);
		s07 = true;
		}
		
	void S08 ()
		{
		Dialogue.Speak (9, 8, 0.6f);
		s08 = true;
		}
		
	void S09 ()
		{
		Dialogue.Speak (9, 9, 4f);
		s09 = true;
		}
		
	void S10 ()
		{
		Dialogue.Speak (9, 10, 1.6f);
		s10 = true;
		}
		
	void S11 ()
		{
		Dialogue.Speak (9, 11, 1f);
		s11 = true;
		}
	}
