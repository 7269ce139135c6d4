/*
 * Moves this camera each LateUpdate so the active player, or trackingObject when that is set, sits
 * at the horizontal centre and at height 0.3 plus height in the viewport. The target position is
 * clamped to the min and max bounds, which Awake narrows by aspect ratio. A shake offset and a
 * drifting offset are then added, and the camera is smoothed toward the result. Shake sets the
 * offset and clears it by a delayed Invoke. Start needs an object tagged Panel.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Vector2 max, min;
	public float height = 0;
	[HideInInspector] public float dampTime = 0.15f;
	[SerializeField] private StartPosition StartPosition;
	public Transform trackingObject;
	private float dampTimeOnStart;

	Vector3 velocity = Vector3.zero;
	float xClamp, yClamp;
	[HideInInspector] public Vector2 shakeVector;
	Vector3 point, delta;
	[HideInInspector] public bool shakesAllowed = true;
	Vector3 destination;
	Transform myTransform;
	Panel panel;
	GameObject player2;
	[HideInInspector] public Transform activePlayerTransform;

	[HideInInspector]public bool close = false; //camera is close to player (for minigame)

	void Awake (){
		myTransform = transform;
		dampTimeOnStart = dampTime;

		if (StartPosition != null){
			StartPosition.CameraStartPosition (transform);
		}

		// Narrows the horizontal bounds by the width beyond a square view, e.g. aspect 1.778 gives
		// 0.778*540/100 = 4.2 off each side.
		max = new Vector2 (max.x - ((camera.aspect - 1) * 540f / 100f), max.y);
		min = new Vector2 (min.x + ((camera.aspect - 1) * 540f / 100f), min.y);
		if (myTransform.position.x < min.x) {
			myTransform.position = new Vector3 (min.x, myTransform.position.y, myTransform.position.z);
		}
		if (myTransform.position.x > max.x) {
			myTransform.position = new Vector3 (max.x, myTransform.position.y, myTransform.position.z);
		}

	if (PlayerPrefs.GetInt ("Effects", 2) == 0)
			GetComponent<Vignetting>().enabled = false;
	}

	// Use this for initialization
	void Start () {
		panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent<Panel> ();
        activePlayerTransform = panel.activePlayerTransform;
        player2 = panel.player2;
	}
	
	void LateUpdate () {
		CameraTracking ();
	}

	void CameraTracking () {
        if (trackingObject == null)
        {
            activePlayerTransform = panel.activePlayerTransform;
        }
        else
        {
            activePlayerTransform = trackingObject;
        }

		point = camera.WorldToViewportPoint (activePlayerTransform.position);
		// The world offset between the player and the point at the target viewport position, taken
		// at the player's depth, so adding it to the camera puts the player there.
		delta = activePlayerTransform.position - camera.ViewportToWorldPoint (new Vector3(.5f, .3f + height, point.z));
		destination = myTransform.position + delta;
		
		xClamp = Mathf.Clamp (destination.x, min.x, max.x);
		yClamp = Mathf.Clamp (destination.y, min.y, max.y);
		destination = new Vector3 (xClamp, yClamp, destination.z);

		// The shake is added after clamping, so it can push the camera past the bounds.
		destination = new Vector3(destination.x + shakeVector.x, destination.y + shakeVector.y, destination.z);
		GhostMode ();
		myTransform.position = Vector3.SmoothDamp (myTransform.position, destination, ref velocity, dampTime);

        // Any outside change to dampTime lasts for a single frame.
        if (dampTime != dampTimeOnStart)
        {
            dampTime = dampTimeOnStart;
        }

		// Converting to Vector2 ignores z, so only x and y count toward the 0.4 threshold.
		if (Vector2.Distance (myTransform.position, destination) < 0.4f)
			close = true;
		else 
			close = false;
	}

	float ghostX = 0, ghostY = 0;
	int ghostXdir = 1, ghostYdir = -1;
	float ghostSpeed = .0024f;
	/// <summary>
	/// While player2 is active, the offset steps by 0.0024 per frame and turns back beyond ±0.12 in
	/// x and between 0.08 and -0.1 in y. Otherwise it decays toward zero until it is within one
	/// step.
	/// </summary>
	void GhostMode (){
		if (player2.activeSelf) {
			ghostX += ghostSpeed * ghostXdir;
			if ((ghostX > .12f && ghostXdir > 0) || (ghostX < -.12f && ghostXdir < 0)) {
				ghostXdir *= -1;
			}
			
			ghostY += ghostSpeed * ghostYdir;
			if ((ghostY > .08f && ghostYdir > 0) || (ghostY < -.1f && ghostYdir < 0)) {
				ghostYdir *= -1;
			}
		} else {
			if (ghostX < -ghostSpeed) {
				ghostX += ghostSpeed;
			}
			else if (ghostX > ghostSpeed) {
				ghostX -= ghostSpeed;
			}
			if (ghostY < -ghostSpeed) {
				ghostY += ghostSpeed;
			}
			else if (ghostY > ghostSpeed) {
				ghostY -= ghostSpeed;
			}
		}


		destination = new Vector3 (destination.x + ghostX, destination.y + ghostY, destination.z);
	}

	/// <summary>
	/// If lastHealth is true, the component disables itself at 2t, which stops all tracking.
	/// </summary>
	public void Shake (Vector2 dir, float t, bool lastHealth ) {
		if (shakesAllowed) {
			shakeVector = dir;
			Invoke ("Shake2", t);
			if (lastHealth){
				Invoke ("LastHealth", t * 2);
			}
		}
	}

	void Shake2 () {
		shakeVector = Vector2.zero;
	}

	void LastHealth () {
		enabled = false;
	}
}
