/*
 * Acts as a pressure plate. Each frame it checks both players against a box above the plate, sinks
 * the plate toward local y 0 while anyone is inside, and raises it back toward 0.2 otherwise. It
 * plays a sound while sinking and passes the on state to the projector.
 */
using UnityEngine;

public class Level107Floor : MonoBehaviour 
{
	[SerializeField]private Level107Projector Level107Projector;
	bool floorOn;
	Transform myTransform;
	Panel Panel;
	Transform[] Player;
	

	void Start () 
	{
		myTransform = transform;	
		Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		Player = new Transform[2];
		Player[0] = Panel.player1.transform;
		Player[1] = Panel.player2.transform;
	}
	
	void Update () 
	{
		// Cleared every frame, so the flag reflects only this frame; any one player in the box
		// sets it.
		floorOn = false;
		for (int i = 0; i < Player.Length; i++)
		{
			CheckPlayer(i);
		} 
		Move();
		FloorSound(); 
		Level107Projector.opened = floorOn;
	}
	void CheckPlayer(int i)
	{
		if (Player[i].gameObject.activeSelf)
		{
			// The box spans 0.7 on each side horizontally and runs from the plate's y to 1.1 above
			// it; inactive players are skipped.
			if (Player[i].position.x < myTransform.position.x + 0.7f)
			{
				if (Player[i].position.x > myTransform.position.x - 0.7f)
				{
					if (Player[i].position.y > myTransform.position.y)
					{
						if (Player[i].position.y < myTransform.position.y + 1.1f)
						{
							floorOn = true;
						}
					}
				}
			}
		}
	}
	void Move()
	{
		if (floorOn)
		{
			if (myTransform.localPosition.y > 0)
			{
				// Moves 1 unit per second, checked before each step, so it can pass slightly
				// beyond 0 or 0.2.
				myTransform.Translate(0, -1 * Time.deltaTime, 0);
			}
		}
		if (!floorOn)
		{
			if (myTransform.localPosition.y < 0.2f)
			{
				myTransform.Translate(0, 1 * Time.deltaTime, 0);
			}
		}
	}
	
	void FloorSound()
	{
		if (myTransform.localPosition.y > 0 && floorOn && !audio.isPlaying)
		{
			audio.Play();
		}
	}
}
