/*
 * Checks the player's position every frame. If the player is grounded below y -31 and left of x
 * 14.9, the platform's local x is above -2 and the lift is idle, it starts the horizontal lift.
 * The first time the player is grounded right of x 14.9 and below y -26, it stops the camera
 * follow, parents the player to the platform, makes the player kinematic and finishes the level.
 */
using UnityEngine;

public class Level109Finish : MonoBehaviour {
	
	[SerializeField]
	private Transform platform; 
	private Transform player1;			
	private PlayerControl PlayerControl;		
	private Finish Finish;		
	private LiftHorizontal LiftHorizontal;
	private bool oneTime;
	
	private void Start()
	{
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
		PlayerControl = player1.GetComponent<PlayerControl>();
		Finish = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().finish.GetComponent<Finish>();		
		LiftHorizontal = platform.GetComponent<LiftHorizontal>();
	}
	
	private void Update()
	{
		if(!LiftHorizontal.liftMoving)
			if(platform.localPosition.x > -2f)
			if(player1.position.x < 14.9f)
			if(PlayerControl.grounded)
			if(player1.position.y < -31f)
			{
				LiftHorizontal.Use();
			}
		
		if(!oneTime)
		if(player1.position.x > 14.9f)
		if(player1.position.y < -26f)
		if(PlayerControl.grounded)
		{
			oneTime = true;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().enabled = false;
			player1.parent = platform;
			player1.rigidbody2D.isKinematic = true;
			Finish.FinishLevel(0f);
		}
	}		
}
