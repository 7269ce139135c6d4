/*
 * Plays a level's opening line when the start position is on, then three one-shot lines from
 * LateUpdate while unpaused: when the door goes off duty, when the checkpoint is active and
 * nothing is speaking, and when the player is strictly between x 51 and 54.
 */
using UnityEngine;

public class Level103DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private Door Door;
	[SerializeField]
	private Checkpoint Checkpoint;
	private Transform player1;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private bool s01;
	private bool s02;
	private bool s03;

	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		player1 = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().player1.transform;
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			Dialogue.Speak (3, 0, 1f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			if (!s01)
				if (!Door.onDuty)
					S01 ();
			
			// Because it waits for idle audio, S02 may fire some frames after the checkpoint
			// activates.
			if (!s02)
				if (Checkpoint.checkpointActive)
					if (!Dialogue.audio.isPlaying)
						S02 ();
			
			if (!s03)
				if (player1.position.x > 51f)
					if (player1.position.x < 54f)
						S03 ();
			}
		}
		
	void S01 ()
		{
		Dialogue.Speak (3, 1, 0.4f);
		s01 = true;
		}
		
	void S02 ()
		{
		Dialogue.Speak (3, 2, 3f);
		s02 = true;
		}
		
	void S03 ()
		{
		Dialogue.Speak (3, 3, 0.6f);
		s03 = true;
		}
	}
