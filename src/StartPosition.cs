/*
 * Sets the player, and the camera when asked, to fixed start positions while on is set, then runs
 * an optional falling or teleport start. For a falling start, Start turns off CameraFollow and
 * records a height, and Update turns it back on once the player drops below that height.
 */
using UnityEngine;

public class StartPosition : MonoBehaviour {
	public bool on = true;


	[SerializeField]
	private bool falling;
	[SerializeField]
	private Vector3 girlPosition;
	public Vector3 cameraPosition;
	[SerializeField]
	private bool girlFlip;
	public bool teleportStart;
	[SerializeField]
	private float teleportStartCameraY;
	[SerializeField]
	private TeleportStart TeleportStart;

	private float p;
	private Panel panel;
	private Transform player1;
	private Transform mainCamera;


	void Awake() {
		panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent<Panel> ();
		player1 = panel.player1.transform;
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera").transform;
		if (on){
			player1.position = girlPosition;
		}
	}

	public void CameraStartPosition(Transform mainCamera){
		if (on){
			mainCamera.transform.position = cameraPosition;
		}
	}

	// Use this for initialization
	void Start () {
		if (on){
			if (falling){
				mainCamera.GetComponent<CameraFollow>().enabled = false;
				// The height sits 0.6 below the camera's start position, so a camera at y 5 gives
				// p 4.4.
				p = mainCamera.position.y - 0.6f;
			}
			if (girlFlip){
				player1.GetComponent<PlayerControl>().Flip();
			}
			if (teleportStart){
				// Zero scale hides the player until the assigned TeleportStart component, if any,
				// runs.
				player1.localScale = Vector3.zero;
				player1.position = new Vector2(player1.position.x, player1.position.y - 0.765f);
				mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y + teleportStartCameraY, mainCamera.transform.position.z);
				if (TeleportStart != null){
					TeleportStart.enabled = true;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (on){
			if (falling){
				if (player1.position.y < p){
					// Clearing falling means CameraFollow is re-enabled only once.
					falling = false;
					mainCamera.GetComponent<CameraFollow>().enabled = true;
				}
			}
		}
	}
}
