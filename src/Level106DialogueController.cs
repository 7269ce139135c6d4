/*
 * Plays a level's opening line when the start position is on, then five one-shot lines from
 * LateUpdate while unpaused. Each line is tied to a state flag on a scene object: the tower gun
 * shooting, a keypad code, the fountains finishing, the drum light being used, and the drum
 * moving.
 */
using UnityEngine;

public class Level106DialogueController : MonoBehaviour 
	{
	[SerializeField]
	private TowerGun TowerGun;
	[SerializeField]
	private KeyPad KeyPad;
	[SerializeField]
	private Level106Fountains Level106Fountains;
	[SerializeField]
	private Level106DrumLight Level106DrumLight;
	[SerializeField]
	private Transform drum;
	private Dialogue Dialogue;
	private Pauser Pauser;
	private bool s01;
	private bool s02;
	private bool s03;
	private bool s04;
	private bool s05;
	
	void Start () 
		{
		Dialogue = GameObject.FindGameObjectWithTag ("Dialogue").GetComponent <Dialogue> ();
		Pauser = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ().pauser.GetComponent <Pauser> ();
		if (GameObject.FindGameObjectWithTag ("StartPosition").GetComponent <StartPosition> ().on)
			{
			Dialogue.Reference ();
			Dialogue.Speak (6, 0, 2.8f);
			}
		}
		
	void LateUpdate ()
		{
		if (!Pauser.paused)
			{
			if (!s01)
				if (TowerGun.shooting)
					S01 ();
			
			if (!s02)
				if (KeyPad.lastEntered == "513")
					S02 ();
			
			if (!s03)
				if (Level106Fountains.singingDone)
					S03 ();
					
			if (!s04)
				if (Level106DrumLight.beenUsed)
					S04 ();
			
			// The drum check is an exact float compare, so any move of the drum off local y = 0,
			// up or down, fires S05 on that frame.
			if (!s05)
				if (drum.transform.localPosition.y != 0)
					S05 ();
			}
		}
		
	void S01 ()
		{
		Dialogue.Speak (6, 1, 1f);
		s01 = true;
		}
		
	void S02 ()
		{
		Dialogue.Speak (6, 2, 1.6f);
		s02 = true;
		}

	void S03 ()
		{
		Dialogue.Speak (6, 3, 0f);
		s03 = true;
		}
		
	void S04 ()
		{
		Dialogue.Speak (6, 4, 1.6f);
		s04 = true;
		}

	void S05 ()
		{
		Dialogue.Speak (6, 5, 1f);
		s05 = true;
		}
	}
