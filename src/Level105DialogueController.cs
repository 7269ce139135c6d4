using UnityEngine;

public class Level105DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private Checkpoint Checkpoint;
	[SerializeField]
	private KeyPad KeyPad;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private Panel Panel;
	private Finish Finish;
	private Transform activePlayerTransform;
	private bool s02;
	private bool s03;
	private bool s04;
	private float t1;
	private float t2;

	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		Panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ();
		Finish = Panel.finish.GetComponent <Finish> ();
		Pauser = Panel.pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			if (PlayerPrefs.GetInt ("Level105Dialogue", 0) == 0)
				Dialogue.Speak (5, 0, 1f);
			else
				Dialogue.Speak (5, 1, 1f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			// This is read each frame so S03 tests whichever transform Panel currently reports.
			activePlayerTransform = Panel.activePlayerTransform;
			
			t1 += Time.deltaTime;
			if (t1 > 34.373f)
				PlayerPrefs.SetInt ("Level105Dialogue", 1);
			
			if (!s02)
				if (Checkpoint.checkpointActive)
					if (!Dialogue.audio.isPlaying)
						S02 ();
			
			// t2 counts only from S02 on, so S03 needs more than 40 s after the checkpoint line,
			// no finish yet and the active player left of x 20.
			if (s02)
				t2 += Time.deltaTime;
			
			if (!s03)
				if (t2 > 40f)
					if (!Finish.oneTime)
						if (activePlayerTransform.position.x < 20f)
							S03 ();
			if (!s04)
				if (KeyPad.lastEntered == "6712")
					if (!Dialogue.audio.isPlaying)
						S04 ();
			}
		}
		
	void S02 ()
		{
		Dialogue.Speak (5, 2, 1.6f);
		s02 = true;
		}
		
	void S03 ()
		{
		Dialogue.Speak (5, 3, 1f);
		s03 = true;
		}
		
	void S04 ()
		{
		Dialogue.Speak (5, 4, 1.6f);
		s04 = true;
		}
	}
