/*
 * Moves the player to a new spot behind a screen effect when player1 touches this object while
 * player2 is inactive. Update drives the effect each unpaused frame: the counter i climbs by 2 to
 * 80, the player and camera jump at the peak, then i falls back to 2 and control returns. The
 * "Effects" setting picks blur for value 2 or a black fade for any other value.
 */
using UnityEngine;

public class Transition : MonoBehaviour
{
	[SerializeField]
	private Vector3 player1Pos;
	[SerializeField]
	private Vector3 cameraPos;

	private bool transition;
	private bool topFrame;
	[HideInInspector]
	public bool oneTime;

	private Panel Panel;
	GameObject player1;
	GameObject player2;
	GameObject pauser;
	BlurEffect BlurEffect;
	CanvasBlack CanvasBlack;

	int effects;
	int i;

	void Start()
	{
		Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		player1 = Panel.player1;
		player2 = Panel.player2;
		pauser = Panel.pauser;
		BlurEffect = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<BlurEffect>();
		CanvasBlack = Panel.CanvasBlack;
		effects = PlayerPrefs.GetInt("Effects", 2);
	}
	
	void Update ()
	{
		// Skipped while Time.timeScale is 0, so pausing freezes the effect.
		if (transition && Time.timeScale > 0f)
		{
			if (effects == 2)
			{
				InTransition ();
			}
			else
			{
				InTransitionBlack();
			}
		}
	}

	void OnCollisionStay2D (Collision2D col)
	{
		if (col.gameObject == player1 
			&& !player2.activeSelf
		    && !oneTime)
		{
			// oneTime stays set until the effect ends, so contact while it runs does not restart
			// it.
			oneTime = true;
			pauser.SetActive(false);
			if (effects == 2)
			{
				BlurEffect.enabled = true;
			}
			topFrame = false;
			transition = true;
			audio.Play();
		}
		else if (col.gameObject == player2)
		{
			player1.GetComponent<GhostButton>().UseGhostButton();
		}
	}

	void InTransition ()
	{
		if (i < 80 && !topFrame)
		{
			i += 2;
		}
		else if (i >= 80 && !topFrame)
		{
			// Reached on the 41st call from i = 0; i later stops at 2, where the next transition
			// starts counting.
			topFrame = true;
			NewPositions();
		}

		else if (topFrame && i > 2)
		{
			i -= 2;
		}
		else if (topFrame && i <= 2)
		{
			BlurEffect.iterations = 2;
			BlurEffect.enabled = false;
			transition = false;
			pauser.SetActive(true);
			oneTime = false;
		}

		if (transition)
		{
			BlurEffect.iterations = i;
		}
	}

	void InTransitionBlack ()
	{
		if (i < 80 && !topFrame)
		{
			i += 2;
		}
		else if (i >= 80 && !topFrame)
		{
			topFrame = true;
			NewPositions();
		}
		
		else if (topFrame && i > 2)
		{
			i -= 2;
		}
		else if (topFrame && i <= 2)
		{
			CanvasBlack.SetColor(0);
			transition = false;
			pauser.SetActive(true);
			oneTime = false;
		}
		
		if (transition)
		{
			CanvasBlack.SetColor(i);
		}
	}

	void NewPositions ()
	{
		player1.transform.position = player1Pos;
		BlurEffect.gameObject.transform.position = cameraPos;
	}
}
