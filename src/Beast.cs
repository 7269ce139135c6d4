/*
 * A flying boss that sways vertically around a target height, patrols horizontally between two
 * walls and periodically dives into a combo with its vertical gun. Start saves the starting height
 * and speed, puts the beast in wait mode, then starts several Invoke loops that each re-schedule
 * themselves: animator speed, jaw, turning toward player1, and the combo start/stop cycle. While
 * alive, Update recomputes vertical speed and handles wall turns, and FixedUpdate applies both as
 * velocity. Hurt lowers HP; once HP reaches zero, Update calls Death a single time, which cancels
 * the loops, lets physics tumble the body and adds a kill to the score.
 */
using UnityEngine;

public class Beast : MonoBehaviour {
	[SerializeField]
	private float MoveSpeed;
	[SerializeField]
	private float horizont;
	[SerializeField]
	private float horizontOffset = 0.4f;
	[SerializeField]
	private float leftWall;
	[SerializeField]
	private float rightWall;
	[SerializeField]
	private BeastGunVertical BeastGunVertical;

	/// <summary>
	/// Scales how fast the beast returns to the target height when it is outside the band around
	/// it.
	/// </summary>
	private float verticalOutsideSpeed = 1.0f;
	/// <summary>
	/// Vertical velocity. Its sign is the current vertical direction, and Flying rewrites its size
	/// every frame.
	/// </summary>
	private float FlySpeed = 1.0f;

	[HideInInspector]
	public bool dead = false;

	Animator anim;
	Transform myTransform;

	Panel Panel;
	Transform player1;
	ScorePanel ScorePanel;

	[SerializeField]
	private SpriteRenderer head;
	[SerializeField]
	private Sprite headDead;

	[SerializeField]
	private AudioClip blindDead;

	[SerializeField]
	private AudioClip goDown;
	[SerializeField]
	private AudioClip[] blindHit;

	public int HP = 1;

	/// <summary>
	/// These hold the inspector values so that StopCombo can restore them after WaitModeOn and
	/// StartCombo overwrite the fields.
	/// </summary>
	float startHorizont;
	float startMoveSpeed;

	void Start () {
		// These must be saved before WaitModeOn below overwrites both fields.
		startHorizont = horizont;
		startMoveSpeed = MoveSpeed;

		anim = GetComponentInChildren<Animator>();
		myTransform = transform;

		Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		player1 = Panel.player1.transform;

		ScorePanel = Panel.GetComponent<ScorePanel>();

		AnimSpeed();

		// Each invoked method re-invokes itself, so a single call starts a loop that runs until
		// Death cancels it.
		Invoke("Jaw", Random.Range(5f, 10f));
		FlipToGirl();
		WaitModeOn();

		Invoke("StartCombo", 1f);	
	}

	/// <summary>
	/// Wait mode stops horizontal motion and sets the target height to 20, so Flying drives the
	/// beast up until StartCombo lowers the target.
	/// </summary>
	void WaitModeOn () {
		MoveSpeed = 0f;
		horizont = 20f;
	}

	void StartCombo () {
		// If player1 is inactive, the dive is skipped, but StopCombo is still scheduled so the
		// cycle keeps going.
		if(player1.gameObject.activeSelf == true) {
			MoveSpeed = 0.6f;
			horizont = -1f;
			
			// Positive x scale moves the beast right (see FixedUpdate), so it flips when it faces
			// away from the player. For example, scale 1, beast x 3 and player x -2 give a flip.
			if(myTransform.localScale.x > 0f && myTransform.position.x > player1.position.x || myTransform.localScale.x < 0f && myTransform.position.x < player1.position.x) {
				Flip();
			}
			BeastGunVertical.StartCombo();

			AudioSource.PlayClipAtPoint(goDown, myTransform.position, audio.volume);
		}
		// The combo lasts 3 s, and StopCombo then waits 10 to 15 s before the next one.
		Invoke("StopCombo", 3f);	
	}

	void StopCombo () {
		MoveSpeed = startMoveSpeed;
		horizont = startHorizont;
	
		BeastGunVertical.StopCombo();
	
		Invoke("StartCombo", Random.Range(10f, 15f));
	}

	void AnimSpeed () {
		anim.SetFloat("FlySpeed", FlySpeed);
		Invoke("AnimSpeed", 0.1f);
	}

	void Jaw () {
		anim.SetTrigger("Jaw");
		Invoke("Jaw", Random.Range(5f, 10f));
	}

	void FlipToGirl () {
		if(player1.gameObject.activeSelf == true) {
			if(myTransform.localScale.x > 0f && myTransform.position.x > player1.position.x || myTransform.localScale.x < 0f && myTransform.position.x < player1.position.x) {
				Flip();
			}
		}	
		
		Invoke("FlipToGirl", Random.Range(2f, 6f));
	}

	void Update () {
		if(dead == false) {
			Flying();
			Walls();

		}

		// The dead check makes Death run only once, even though HP stays at or below zero
		// afterwards.
		if(HP <= 0 && dead == false) {
			Death();
		}
	}

	void FixedUpdate () {
		if(dead == false) {
			// The sign of the x scale sets the direction of travel, so Flip reverses it.
			rigidbody2D.velocity = new Vector2(myTransform.localScale.x * MoveSpeed, FlySpeed);
		}
	}

	void Flying () {
		// The direction reverses only when the beast is past the band and still moving away from
		// the target. With horizont 0 and offset 0.4, y 0.5 and upward speed becomes downward.
		if (myTransform.position.y > horizont + horizontOffset && FlySpeed > 0f || myTransform.position.y < horizont - horizontOffset && FlySpeed < 0f) {
			FlySpeed = -FlySpeed;
		}

		// Outside the band, speed grows with distance. With y 3, horizont -1 and factor 1, the
		// speed is 4 back toward the target.
		if(myTransform.position.y > horizont + horizontOffset || myTransform.position.y < horizont - horizontOffset) {
			if(FlySpeed > 0f) {
				FlySpeed = Mathf.Abs (myTransform.position.y - horizont) * verticalOutsideSpeed;
			}
			else {
				FlySpeed = -Mathf.Abs (myTransform.position.y - horizont) * verticalOutsideSpeed;
			}
		}
		else {
			// Inside the band, speed peaks at the centre and falls off linearly. With offset 0.4,
			// the speed is 1.0 at the target and 1.0 - 0.8 = 0.2 at 0.4 away, and the sign is
			// kept.
			if(FlySpeed > 0f) {
				FlySpeed = 2.5f*horizontOffset - Mathf.Abs (myTransform.position.y - horizont) * 5f * horizontOffset;
			}
			else {
				FlySpeed = -2.5f*horizontOffset + Mathf.Abs (myTransform.position.y - horizont) * 5f * horizontOffset;
			}
		}
	}

	void Walls () {
		// The beast flips only when it is past a wall and still facing outward, so it doesn't flip
		// back every frame while beyond the wall.
		if(myTransform.position.x > rightWall && myTransform.localScale.x > 0f || myTransform.position.x < leftWall && myTransform.localScale.x < 0f) {
			Flip(); 
		}
	}
	
	public void Flip () {
		Vector3 localScale = myTransform.localScale;
		localScale.x *= -1f;	
		myTransform.localScale = localScale;
	}

	public void Hurt () {
		// HP is not clamped here; Update notices a value of zero or below.
		HP -= 1;
	}
	
	public void GiveDamage () {
		anim.SetTrigger("Light");
		// The integer Random.Range excludes its upper bound, so any clip in blindHit can be
		// picked.
		AudioSource.PlayClipAtPoint(blindHit[Random.Range(0, blindHit.Length)], myTransform.position);
	}

	void Death () {
		dead = true;

		CancelInvoke("AnimSpeed");
		CancelInvoke("Jaw");
		CancelInvoke("FlipToGirl");
		CancelInvoke("StartCombo");
		CancelInvoke("StopCombo");
		// This also stops the gun's own ShotUp loop.
		BeastGunVertical.CancelInvoke("ShotUp");

		head.sprite = headDead;

		ParticleSystem[] allParticles = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem p in allParticles) {
			p.Stop();
		}

		// Trigger colliders give no collision response, so the dead body falls through the scene.
		Collider2D[] allColliders = GetComponents<Collider2D>();
		foreach(Collider2D col in allColliders) {
			col.isTrigger = true;
		}

		SpriteRenderer[] allSprites = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer s in allSprites) {
			s.sortingLayerName = "Character";
		}

		rigidbody2D.isKinematic = false;
		rigidbody2D.fixedAngle = false;
		// The torque direction follows the beast's facing.
		rigidbody2D.AddTorque(Random.Range(100,150) * myTransform.localScale.x);
		rigidbody2D.AddForce (new Vector2(0, 300f));

		audio.Stop();
		audio.loop = false;
		audio.clip = blindDead;
		audio.Play();

		ScorePanel.scoreKills = ScorePanel.scoreKills + 1;
	}

}
