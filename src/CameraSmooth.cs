/*
 * Acts as a zoom zone: each frame it measures the distance from the panel's active player to this
 * object and, on crossing workDistance, asks CameraSmoothController to blend to newHeight or back.
 * oneTime records which side the player is on, so each crossing calls In or Out once.
 */
using UnityEngine;

public class CameraSmooth : MonoBehaviour 
{
	public float workDistance;
	[SerializeField]
	private bool moveOnStart;
	public float newHeight;
	[SerializeField]
	private float yPosOnStart;
	public float speed;
	private float distance;

	private bool oneTime;
		
	private Transform myTransform;
	private Panel panel;
	private Transform activePlayerTransform;	//Местоположение главного миньона
	private CameraSmoothController CameraSmoothController;

	private void Start() 
	{
    myTransform = transform;
	panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();	
	CameraSmoothController = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraSmoothController>();

	if (moveOnStart)
	{
	// The camera jumps to newHeight and yPosOnStart immediately, and oneTime is set so Update
	// treats the player as already inside.
	CameraSmoothController.InStart(newHeight, yPosOnStart);	
	oneTime = true;
	}

	}
	
	private void Update() 
	{
	activePlayerTransform = panel.activePlayerTransform;
	distance = Vector3.Distance(activePlayerTransform.position, myTransform.position);

    if(distance < workDistance && !oneTime)
	{
    oneTime = true;
    CameraSmoothController.In(newHeight, speed);
	}
	
    if(distance > workDistance && oneTime)
	{
    oneTime = false;
    CameraSmoothController.Out();
	}
	}
}
