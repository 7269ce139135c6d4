/*
 * Each frame, picks camera bounds from the active player's position and the lift state, then
 * pushes them into the CameraFollow found by tag in Start; ForceOff pins the wide lift bounds
 * until ForceOn.
 */
using UnityEngine;

public class Level109Camera : MonoBehaviour
{
	
	[SerializeField]
	private Lift Lift;
	
	/// <summary>
	/// While true, bounds follow the player; SetPosition runs either way, so ForceOff's fixed
	/// values keep being applied.
	/// </summary>
	private bool on = true;
	private float newMaxX;
	private float newMaxY;
	private float newMinX;
	private float newMinY;
	
	private Panel panel;
	
	private Transform activePlayerTransform;
	
	private CameraFollow cameraFollow;
	
	private Camera Camera;

	void Start ()
	{
		panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
		Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}
	
	void Update ()
	{
		if(on)
		{
			CameraPosition();	
		}
		
		SetPosition();
	}
	
	public void ForceOn()
	{
		on = true;	
	}
	
	public void ForceOff()
	{
		on = false;
		newMaxX = 37.4f;
		newMaxY = 3.4f;
		newMinX = -14.80f;
		newMinY = -15.20f;
	}
	
	private void CameraPosition()
	{
		activePlayerTransform = panel.activePlayerTransform;
		
		// Branches are tried in order, so the lift case wins inside its x band; at exactly y =
		// -8.4 or -23.0 nothing matches and old bounds stay.
		if(Lift.liftMoving && activePlayerTransform.position.x < 6.30f && activePlayerTransform.position.x > 2.50f)
		{
			newMaxX = 37.4f;
			newMaxY = 3.4f;
			newMinX = -14.80f;
			newMinY = -15.20f;
		}
		else if(activePlayerTransform.position.y > -8.4f)
		{
			newMaxX = 37.4f;
			newMaxY = 3.4f;
			newMinX = -12.20f;
			newMinY = -1.6f;
		
			if(activePlayerTransform.position.x < -2.6f) newMaxY = 1.0f;
		}
		else if(activePlayerTransform.position.y < -8.4f && activePlayerTransform.position.y > -23.0f)
		{
			newMaxX = 16f;
			newMaxY = -12.6f;
			newMinX = -14.8f;
			newMinY = -15.20f;
			
			if(activePlayerTransform.position.x > 7.4f)
			{
				newMaxY = -14.4f;
			}
		}
		else if(activePlayerTransform.position.y < -23.0f)
		{
			newMaxX = 8.4f;
			newMaxY = -31.4f;
			newMinX = -19.30f;
			newMinY = -33.0f;
		}
		
	}
	
	private void SetPosition()
	{
		// Each side narrows by (aspect - 1) * 5.4, e.g. aspect 1.78 gives about 4.2, so maxX 37.4
		// becomes about 33.2.
		cameraFollow.max = new Vector2(newMaxX - (Camera.aspect - 1f) * 5.4f, newMaxY);
		cameraFollow.min = new Vector2(newMinX + (Camera.aspect - 1f) * 5.4f, newMinY);
	}
}
