/*
 * Every frame, chooses camera bounds from the active player's position and whether the lift is
 * moving. It then writes them to CameraFollow, with the horizontal limits pulled in for wider
 * screens.
 */
using UnityEngine;

public class Level106Camera : MonoBehaviour {
	
	[SerializeField]
	private Lift Lift;
	
	private float newMaxX;
	private float newMaxY;
	private float newMinX;
	private float newMinY;
	
	private Panel panel;
	private Transform activePlayerTransform;
	
	private CameraFollow cameraFollow;
	private Camera Camera;
	
	void Start () {
		
		panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
		Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}
	
	void Update () {
		CameraPosition();
		SetPosition();
	}
	
	void CameraPosition () {
		activePlayerTransform = panel.activePlayerTransform;
		// Order matters: the lift zone at x 5.7–9 is tested first, then x > 19, then y > −6, and
		// anything else gets the lowest bounds.
		if(Lift.liftMoving && activePlayerTransform.position.x < 9 && activePlayerTransform.position.x > 5.7f) {
			newMaxX = 34.2f;
			newMaxY = 4;
			newMinX = -18.5f;
			newMinY = -14.4f;
		}
		else if(activePlayerTransform.position.x > 19) {
			newMaxX = 34.2f;
			newMaxY = -8.6f;
			newMinX = -18.5f;
			newMinY = -14.4f;
		}
		else if(activePlayerTransform.position.y > -6) {
			newMaxX = 15.46f;
			newMaxY = 4;
			newMinX = -8.62f;
			newMinY = 0.8f;
		}
		else {
			newMaxX = 34.2f;
			newMaxY = -12;
			newMinX = -18.5f;
			newMinY = -14.4f;			
		}
	}
	
	void SetPosition () {
		// Each horizontal limit moves inward by (aspect − 1) × 5.4. At 16:9, that is about 4.2, so
		// 34.2 becomes about 30.0 and −18.5 becomes −14.3. An aspect of 1 leaves them unchanged.
		cameraFollow.max = new Vector2(newMaxX - (Camera.aspect - 1f) * 5.4f, newMaxY);
		cameraFollow.min = new Vector2(newMinX + (Camera.aspect - 1f) * 5.4f, newMinY);
	}
}
