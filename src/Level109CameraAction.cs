/*
 * Plays a scripted camera sequence. Use locks the player's horizontal input and disables
 * GhostButton. A chain of Invokes then hands the camera to this object, starts the big wheel,
 * moves this object over the second die and turns the dice on. Finally it gives the camera and
 * controls back to the player. From Use to the return takes about 9.2 s (2.2 + 1 + 3 + 1 + 2).
 */
using UnityEngine;

public class Level109CameraAction : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] Dice;
	[SerializeField]
	private Level109WheelBig Level109WheelBig;
	[SerializeField]
	private Level109Rockets Level109Rockets;
	[SerializeField]
	private Level109Camera Level109Camera;
	private CameraFollow CameraFollow;
	private PlayerControl playerControl;
	
	private void Start()
	{
		CameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
		playerControl = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.GetComponent<PlayerControl>();
	}
	
	public void Use()
	{
		playerControl.blockHorizontalInputs = true;
		playerControl.GetComponent<GhostButton>().enabled = false;
		Invoke("CameraTraking",2.2f);
	}
	
	private void CameraTraking()
	{
		Level109Camera.ForceOff();
		CameraFollow.trackingObject = gameObject.transform;
		Invoke("WheelOn",1f);
	}
	
	private void WheelOn()
	{
		Level109WheelBig.Use();
		Invoke("ShowDice",3f);
	}
	
	private void ShowDice()
	{

		// If Dice[1] is null, the camera target stays where it was.
		if(Dice[1] != null)
			transform.position = new Vector2(Dice[1].transform.position.x, Dice[1].transform.position.y + 0.5f);

		Invoke("DiceOn",1f);
	}
	
	private void DiceOn()
	{
		Level109Rockets.DiceOn();
		Invoke("ToPlayer",2f);
	}
	
	private void ToPlayer()
	{
		Level109Camera.ForceOn();
		CameraFollow.trackingObject = null;
		playerControl.blockHorizontalInputs = false;
		playerControl.GetComponent<GhostButton>().enabled = true;
	}
}
