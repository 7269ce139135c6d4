/*
 * Fires rockets upward from a point on the beast on a self-repeating timer. One second after each
 * upward shot, it drops an enemy rocket straight down at player1's x position. Beast's StartCombo
 * and StopCombo switch the interval between a fixed 0.5 s and a random 1.4 to 2.4 s. Update
 * switches shooting off when player1 or the beast is inactive.
 */
using UnityEngine;

public class BeastGunVertical : MonoBehaviour {
	[SerializeField]
	private GameObject beast;
	[SerializeField]
	private Animator beastAnim;
	[SerializeField]
	private Transform point;
	[SerializeField]
	private Rigidbody2D rocket;

	/// <summary>
	/// Only StartCombo turns shooting back on after Update has switched it off.
	/// </summary>
	bool shooting = true;
	float speed = 20f;

	float shotTimeDelay = 1.2f;
	float shotTime;
	float shotTimeMin = 1.4f;
	float shotTimeMax = 2.4f;

	Transform myTransform;
	Transform player1;

	void Start () {
		myTransform = transform;
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;

		Invoke("ShotUp", shotTimeDelay);
	}
	
	void Update () {
		if(player1.gameObject.activeSelf == false && shooting == true || beast.activeSelf == false && shooting == true) {
			shooting = false;
		}
	}

	public void StartCombo () {
		if(shooting == false) {
			shooting = true;
		}
		shotTimeMin = 0.5f;
		shotTimeMax = 0.5f;
	}

	public void StopCombo () {
		shotTimeMin = 1.4f;
		shotTimeMax = 2.4f;
	}

	void ShotUp () {
		if(shooting == true) {
			if(beast.activeSelf == true) {
				beastAnim.SetTrigger("Gun");
			}

			Rigidbody2D rocketInstance = Instantiate(rocket, point.position, Quaternion.Euler(new Vector3(0,0,90))) as Rigidbody2D;
			rocketInstance.velocity = Vector3.up * speed;
			// The downward rocket aims at player1's x position when it fires one second later, not
			// at its position now.
			Invoke("ShotDown", 1);

			audio.volume = beast.audio.volume;
			audio.Play();
		}
	
		// The loop re-schedules itself even while not shooting, so fire resumes on the next tick
		// after StartCombo.
		shotTime = Random.Range(shotTimeMin, shotTimeMax);
		Invoke("ShotUp", shotTime);
	}
	void ShotDown () {
		Rigidbody2D rocketInstance = Instantiate(rocket,new Vector3(player1.position.x, myTransform.position.y, -2), Quaternion.Euler(new Vector3(0,0,270))) as Rigidbody2D;
		rocketInstance.velocity = Vector3.down * speed;
		// Marks this rocket as an enemy shot, unlike the upward one.
		rocketInstance.GetComponent<Rocket>().enemy = true;
	}
}
