/*
 * Moves a guide toward a target point each frame, opens or closes it with a sound when it reaches
 * or leaves that point, and tilts its head and turbine with its sideways speed. The point's
 * HelperGuidePoint reports whether the point is parked at a stop and which stop index it holds,
 * and that decides when opening is allowed.
 */
using UnityEngine;

public class HelperGuide : MonoBehaviour {

	[SerializeField] private Transform point;

	[SerializeField] private Transform head;
	[SerializeField] private Transform turbine;

	[SerializeField] private Transform door;
	[SerializeField] private GameObject bombBox;

	[SerializeField] private AudioClip hologram;

	private float speed;
	private float lastSpeed;
	private float finalSpeed;

	private Transform myTransform;
	private HelperGuidePoint HelperGuidePoint;

	private Animator anim;

	private Panel Panel;

	[HideInInspector] public bool opened = true;

	private float finalSpeedSmooth;
	private float yVelocity;
	private float dampTime = 0.8f;
	private Vector3 velocity = Vector3.zero;
	private Vector3 lastPosition = Vector3.zero;

	private float smoothTime = 0.1f;


	void Start () {
		myTransform = transform;
		anim = GetComponent <Animator> ();
		
		HelperGuidePoint = point.GetComponent <HelperGuidePoint> ();

		Panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ();

		speed = myTransform.position.x;
		lastPosition = myTransform.position;
	}

	void Update () {
		PointTracking ();
		CheckOpenClose ();

		Angle ();
	}

	private void Angle () {
		// This is the x displacement per frame, measured against lastPosition, which is stored at
		// the end of Angle. Moving right at 0.05 units per frame settles the head near -6 degrees
		// and the turbine near -12.
		speed = (myTransform.position.x - lastPosition.x);
		finalSpeed = Mathf.Lerp (lastSpeed, speed, Time.time * 0.0001f);

		finalSpeedSmooth = Mathf.SmoothDamp (finalSpeedSmooth, finalSpeed, ref yVelocity, smoothTime);

		head.eulerAngles = new Vector3 (0, 0, -finalSpeedSmooth * 120f);
		turbine.eulerAngles = new Vector3 (0, 0, -finalSpeedSmooth * 240f);

		lastPosition = myTransform.position;
		lastSpeed = speed;
	}

	private void PointTracking () {
		myTransform.position = Vector3.SmoothDamp (myTransform.position, point.position, ref velocity, dampTime, 10f);
	}

	private void CheckOpenClose () {
		// Opening needs a parked point within 1 unit and a closed guide. While Open declines,
		// opened stays false, so the check repeats every frame.
		if (!HelperGuidePoint.followPlayer && Vector3.Distance (point.position, myTransform.position) < 1f && !opened) {
			Open ();
		} else if (Vector3.Distance (point.position, myTransform.position) > 1f && opened) {
			opened = false;
			Close ();
		}
	}

	private void Open () {
		// Stop 4 opens only once the active player is within 4.6 units of the door, and stop 5
		// only after bombBox is destroyed. Stop 6 removes the guide's parent, and indices below 4
		// open at once.
		if (HelperGuidePoint.index == 4) {
			if (Vector3.Distance (door.position, Panel.activePlayerTransform.position) < 4.6f) {
				OpenNow ();
			}
		} else if (HelperGuidePoint.index == 5) {
			if (bombBox == null) {
				OpenNow ();
			}
		} else if (HelperGuidePoint.index == 6) {
			Destroy (myTransform.parent.gameObject);
		} else if (HelperGuidePoint.index != 4 && HelperGuidePoint.index != 5 && HelperGuidePoint.index != 6 && HelperGuidePoint.index < 6) {
			OpenNow ();
		}
	}

	private void OpenNow () {
		anim.SetTrigger ("Open");
		opened = true;

		AudioSource.PlayClipAtPoint (hologram, myTransform.position);
	}

	private void Close () {
		anim.SetTrigger ("Close");

		AudioSource.PlayClipAtPoint (hologram, myTransform.position);
	}
	
}
