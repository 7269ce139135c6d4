/*
 * A pooled ground enemy that walks, jumps at random intervals, turns at obstacles and dies with a
 * spin when its HP runs out. BlindPool calls Activate each time a copy is reused; it resets the
 * death state and picks one of three variants that differ in HP, speed and which child object is
 * shown. Horizontal motion stays at zero until Update detects landing after spawn. The Jump and
 * BuldozerSound loops start in Start and re-invoke themselves forever, skipping their action when
 * not allowed. FixedUpdate handles obstacle turns, velocity and the HP check that triggers Death.
 */
using UnityEngine;

public class Blind : MonoBehaviour {
	/// <summary>
	/// This is a movement multiplier: 0 while falling after spawn and 1 once grounded.
	/// </summary>
	private float fallingMove;
	private float MoveSpeed;

	private float jumpForce;
	private float jumpForceMin = 600f;
	private float jumpForceMax = 700f;
	
	private float jumpTimeMin = 1.0f;
	private float jumpTimeMax = 5.0f;
	private float jumpDelay;

	[HideInInspector]
	public bool dead = false;

	[SerializeField]
	private GameObject sprinter;
	[SerializeField]
	private GameObject bulldozer;
	[SerializeField]
	private ParticleSystem electricityBall;
	[SerializeField]
	private ParticleSystem flame;


	bool falling = true;
	bool jumpAllow = true;

	Animator anim;
	Transform myTransform;

	Transform frontCheck;
	Transform groundCheck;

	[SerializeField]
	private SpriteRenderer head;
	[SerializeField]
	private Sprite[] heads;

	[SerializeField]
	private AudioClip[] blindHit;
	[SerializeField]
	private AudioClip blindMove;
	[SerializeField]
	private AudioClip blindJump;
	[SerializeField]
	private AudioClip blindDead;
	[SerializeField]
	private AudioClip blindBuldozer;

	ScorePanel ScorePanel;
	EnemyHealthBar EnemyHealthBar;

	public int HP = 1;
	[HideInInspector]
	public int startHP = 1;

	void Start () {
		anim = GetComponentInChildren<Animator>();
		myTransform = transform;

		frontCheck = transform.Find("frontCheck").transform;
		groundCheck = transform.Find("groundCheck");

		ScorePanel = GameObject.FindGameObjectWithTag("Panel").GetComponent<ScorePanel>();
		EnemyHealthBar = GetComponentInChildren<EnemyHealthBar>();

		Jump();
		Invoke("BuldozerSound", 0.6f);

	}

	void Update () {
		if(falling == true) {
			if(Grounded() == true || Grounded2() == true) {
				falling = false;
				fallingMove = 1f;

			}
		}
	}

	public void Activate (Vector3 spawnPos, int mode, bool jump) {
		// Activate can run before Start on the first spawn, because Start is deferred, so the
		// transform is cached here too.
		myTransform = transform;
		myTransform.position = spawnPos;

		SpriteRenderer[] allSprites = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer s in allSprites) {
			s.sortingLayerName = "Default";
		}
		
		head.sprite = heads[0];

		sprinter.SetActive(false);
		bulldozer.SetActive(false);

		jumpAllow = jump;
		if(mode == 0) {
			// Mode 0 means random. The integer Range(1, 4) gives 1, 2 or 3.
			mode = Random.Range(1,4);
		}
		// Mode 1 is plain, mode 2 is faster with one HP, and mode 3 is slower with three HP. Other
		// values leave HP and speed as they were from the last use.
		if(mode == 1) {	
			HP = 1;
			startHP = 1;
			MoveSpeed = Random.Range(2.8f, 3.5f);
		}
		else if (mode == 2) {
			HP = 1;
			startHP = 1;
			MoveSpeed = Random.Range(5f, 5.2f);
			sprinter.SetActive(true);
		}
		else if (mode == 3) {
			HP = 3;
			startHP = 3;
			MoveSpeed = Random.Range(2.5f, 3f);
			bulldozer.SetActive(true);
		}

		dead = false;
		falling = true;
		// A zero multiplier keeps the enemy from walking until it lands.
		fallingMove = 0f;		

		rigidbody2D.fixedAngle = true;
		// This undoes the free rotation and spin applied by Death.
		myTransform.rotation = Quaternion.Euler(Vector3.zero);

		Collider2D[] allColliders = GetComponentsInChildren<Collider2D>();
		foreach(Collider2D col in allColliders) {
			// This undoes Death turning the colliders into triggers.
			col.isTrigger = false;
		}

		audio.clip = blindMove;
		audio.loop = true;
		audio.Play();
		audio.pitch = Random.Range(0.6f, 1.4f);
	}

	bool Grounded () {
		// Casts a line from the centre to groundCheck against one layer. Grounded2 does the same
		// for GroundItem, and either counts as landed.
		return Physics2D.Linecast(myTransform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
	}
	bool Grounded2 () {
		return Physics2D.Linecast(myTransform.position, groundCheck.position, 1 << LayerMask.NameToLayer("GroundItem"));
	}

	public bool FacingRight () {
		return myTransform.localScale.x > 0;
	}

	void FixedUpdate () {
		// A mask of -1 includes every layer.
		Collider2D[] frontHits = Physics2D.OverlapPointAll(frontCheck.position, -1);
		foreach(Collider2D c in frontHits) {
			if(c.tag == "Obstacle" && dead == false || c.tag == "Dice" && dead == false) {
				Flip();
				break;
			}
		}

		// The x velocity has the opposite sign to localScale.x and is multiplied by fallingMove.
		// With scale 1, speed 3 and fallingMove 1, it is -3. The y velocity is left to gravity and
		// jumps.
		rigidbody2D.velocity = new Vector2(myTransform.localScale.x * -MoveSpeed * fallingMove, rigidbody2D.velocity.y);

		if(HP <= 0 && dead == false) {
			Death();
		}
	}

	public void Hurt () {
		HP -= 1;
	}

	public void Flip () {
		Vector3 localScale = myTransform.localScale;
		localScale.x *= -1f;	
		myTransform.localScale = localScale;
		
		if(EnemyHealthBar != null) {
			EnemyHealthBar.Flip();
		}
	}

	void Jump () {
		// The loop keeps running while jumping is not allowed, so a reused copy resumes jumping
		// without a new Start.
		if(jumpAllow == true && gameObject.activeSelf == true && dead == false && falling == false) {
			anim.SetTrigger("Jump");

			jumpForce = Random.Range(jumpForceMin, jumpForceMax);
			rigidbody2D.AddForce (new Vector2(0, jumpForce));

			AudioSource.PlayClipAtPoint(blindJump, myTransform.position, audio.volume);
		}
		jumpDelay = Random.Range(jumpTimeMin, jumpTimeMax);
		Invoke("Jump", jumpDelay);
	}

	public void Death () {
		dead = true;

		// heads[1] is the dead sprite; Activate restores heads[0].
		head.sprite = heads[1];
		flame.Stop();

		rigidbody2D.fixedAngle = false;
		rigidbody2D.AddTorque(Random.Range(80f, 360f) * myTransform.localScale.x);
		// Applies a random sideways kick of up to 40 and an upward one of 300 to 600.
		rigidbody2D.AddForce (new Vector2(Random.Range(-40f, 40f), Random.Range(300f, 600f)));

		Collider2D[] allColliders = GetComponentsInChildren<Collider2D>();
		foreach(Collider2D col in allColliders) {
			col.isTrigger = true;
		}

		SpriteRenderer[] allSprites = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer s in allSprites) {
			s.sortingLayerName = "Character";
		}

		audio.Stop();
		audio.loop = false;
		audio.clip = blindDead;
		audio.Play();

		ScorePanel.scoreKills = ScorePanel.scoreKills + 1;
	}

	public void GiveDamage () {
		anim.SetTrigger("Light");
		electricityBall.Play();
		AudioSource.PlayClipAtPoint(blindHit[Random.Range(0, blindHit.Length)], myTransform.position);
	}

	void BuldozerSound () {
		// This repeats every 0.6 s, but sound plays only for a live bulldozer variant.
		if(bulldozer.activeSelf == true && dead == false) {
			AudioSource.PlayClipAtPoint(blindBuldozer, myTransform.position, audio.volume);
		}
		Invoke("BuldozerSound", 0.6f);
	}
}
