/*
 * Plays scripted voice lines for a level by calling Dialogue.Speak from one-shot triggers. Start
 * finds the shared scene objects by tag and picks an opening: when the saved level type is 0 and a
 * Puppet exists, it plays an intro with two timed follow-ups; otherwise it speaks S00 if the start
 * position is on. LateUpdate, skipped while paused, tests each trigger behind its own bool.
 * Entering the pipe starts a timed chain of closing lines.
 */
using UnityEngine;

public class Level101DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private DoorRay DoorRay;
	[SerializeField]
	private GameObject bombBox;
	private Transform player1;
	private GameObject player2;
	private Dialogue Dialogue;
	private Pauser Pauser;
	[SerializeField]
	private Level101Controller3 Level101Controller3;
	private BombDrop BombDrop;
	private bool s01;
	private bool s02;
	private bool s03;
	private bool s04;
	private bool s05;
	private bool s06;
	private bool finalS00;
	private bool finalS01;
	private int levelType;
	private SteamStatsAndAchievements SteamStatsAndAchievements;
	
	void Awake () 
		{
		// Read before Start runs; with no saved key the type defaults to 1, so the intro branch is
		// skipped.
		levelType = PlayerPrefs.GetInt ("Level101Type", 1);
		}

	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		player1 = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player1.transform;
		player2 = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player2;
		BombDrop = player1.GetComponent <BombDrop> ();
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		// The achievement object is optional; if it is missing, Achievement does nothing.
		if (GameObject.FindGameObjectWithTag ("SteamStatsAndAchievements") != null)
			SteamStatsAndAchievements = GameObject.FindGameObjectWithTag ("SteamStatsAndAchievements").GetComponent <SteamStatsAndAchievements> ();
		
		Dialogue.Reference ();
		if (levelType == 0 && GameObject.FindGameObjectWithTag ("Puppet") != null)
			{
			Dialogue.Speak (0, 0, 0f);
			// Invoke looks methods up by string, so renaming IntroS01 or S00 silently stops these
			// calls.
			Invoke ("IntroS01", 16f);
			Invoke ("S00", 60f);
			}
		else if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			S00 ();
		}
		
	void IntroS01 ()
		{
		Dialogue.Speak (0, 1, 0f);
		}
		
	void S00 () 
		{
		Dialogue.Speak (1, 0, 1f);
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			// S01 waits for the voice source to be idle and the pipe flag to be false, rechecking
			// every frame while x stays strictly between 7.6 and 21.6.
			if (!s01)
				if (player1.position.x > 7.6f)
					if (player1.position.x < 21.6f)
						if (!Dialogue.audio.isPlaying && !Level101Controller3.insidePipe)
							S01 ();
			
			if (!s02)
				if (player1.position.x > 39f)
					if (player1.position.x < 46f)
						if (!Dialogue.audio.isPlaying) 
							S02 ();
			
			if (!s03)
				if (player1.position.x > 58.4f)
					if (player1.position.x < 61)
						S03 (); 
			
			// This runs after the s03 block, so S03 and S04 can fire in the same frame if player2
			// is already active.
			if (!s04)
				if (s03 && player2.activeSelf)
					S04 ();
			
			// A destroyed bombBox compares equal to null under Unity's object equality, so this
			// waits for the box to be gone and no bombs left.
			if (!s05)
				if (bombBox == null && BombDrop.bombCount == 0)
					S05 ();
			
			if (!s06)
				if (!DoorRay.opened && !Dialogue.audio.isPlaying) 
					S06 ();
				
			if (!finalS00)
				if (Level101Controller3.platformUsed)
					FinalS00 ();
			
			if (!finalS01)
				if (Level101Controller3.insidePipe)
					FinalS01 ();
			}
		}
		
	void S01 ()
		{
		Dialogue.Speak (1, 1, 0f);
		s01 = true;
		}
		
	void S02 ()
		{
		Dialogue.Speak (1, 2, 0f);
		s02 = true;
		}
		
	void S03 ()
		{
		Dialogue.Speak (1, 3, 0.6f);
		s03 = true;
		}
		
	void S04 ()
		{
		Dialogue.Speak (1, 4, 0.6f);
		s04 = true;
		}
		
	void S05 ()
		{
		Dialogue.Speak (1, 5, 2.2f);
		s05 = true;
		}
		
	void S06 ()
		{
		Dialogue.Speak (1, 6, 0f);
		s06 = true;
		}
		
	void FinalS00 ()
		{
		Dialogue.Speak (12, 0, 1f);
		finalS00 = true;
		}
		
	void FinalS01 ()
		{
		Dialogue.Speak (12, 1, 0f);
		finalS01 = true;
		// The chain runs FinalS02 at 26 s, FinalS03 20.2 s later, FinalS04 12 s later and FinalS05
		// 14 s later, so the last line is scheduled 72.2 s after FinalS01.
		Invoke ("Achievement", 1.6f);
		Invoke ("FinalS02", 26f);
		}
		
	void Achievement ()
		{
		if (SteamStatsAndAchievements != null)
			SteamStatsAndAchievements.CommonSense ();
		}
		
	void FinalS02 ()
		{
		Dialogue.Speak (12, 2, 0f);
		Invoke ("FinalS03", 20.2f);
		}
		
	void FinalS03 ()
		{
		Dialogue.Speak (12, 3, 0f);
		Invoke ("FinalS04", 12f);
		}
		
	void FinalS04 ()
		{
		Dialogue.Speak (12, 4, 0f);
		Invoke ("FinalS05", 14f);
		}
		
	void FinalS05 ()
		{
		Dialogue.Speak (12, 5, 0f);
		}
	}
