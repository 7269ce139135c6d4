/*
 * Controls a 2D platform character. Update tests ground contact with linecasts, reads jump and
 * shot input, and drives the footstep sound. FixedUpdate turns ramped input into horizontal
 * velocity, limits it against walls, applies the jump, flips the sprite, and drives dust
 * particles. The jump flag set in Update is consumed in FixedUpdate. onTerrain is set by collision
 * callbacks and cleared at the end of each FixedUpdate.
 */
using System;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	private float m;
	private float n;
	[HideInInspector]
	public float h;
    [HideInInspector]
	public float k;
    [HideInInspector]
	public bool jump;
    [HideInInspector]
	public bool blockHorizontalInputs;
	
	[HideInInspector]
	public bool facingRight = true;
	[HideInInspector]
	public bool grounded = true;
	private bool groundedBack = true;
    [HideInInspector]
	public float moveForce = 365f;
	public float maxSpeed = 4f;
	public float jumpForce = 560f;
	private bool bumped = true;
	private bool groundedLastTime = true;
	public bool ghost;
	
	private Animator anim;
	private Transform myTransform;
	private Transform groundCheck1;
	private Transform groundCheck2;
	private Transform frontCheck1;
	private Transform frontCheck2;
	private PlayerHealth PlayerHealth;

	[SerializeField]
	private AudioClip[] jumpClips;
	[SerializeField]
	private Rigidbody2D rocket;

	private float lastPosition;
	private bool up = false;
	private float walk = 0;
	private float timeToJump = 0;
	private ParticleSystem ParticleSystem;
	private bool onTerrain;
	private bool moving;

	void Awake ()
	{
		myTransform = transform;
		anim = GetComponentInChildren<Animator>();
		groundCheck1 = transform.Find("GroundCheck1");
		groundCheck2 = transform.Find("GroundCheck2");
		frontCheck1 = transform.Find("FrontCheck1");
		frontCheck2 = transform.Find("FrontCheck2");
		PlayerHealth = GetComponent<PlayerHealth>();
		ParticleSystem = GetComponentInChildren<ParticleSystem>();
	}
	
	void Update()
	{
		// The character counts as grounded if either foot line from its origin hits the Ground or
		// GroundItem layer.
		if(Physics2D.Linecast(myTransform.position, groundCheck1.position, 1 << LayerMask.NameToLayer("Ground")) || 
		   Physics2D.Linecast(myTransform.position, groundCheck1.position, 1 << LayerMask.NameToLayer("GroundItem")) ||
		   Physics2D.Linecast(myTransform.position, groundCheck2.position, 1 << LayerMask.NameToLayer("Ground")) ||
		   Physics2D.Linecast(myTransform.position, groundCheck2.position, 1 << LayerMask.NameToLayer("GroundItem")))
		{
			grounded = true;
		}else{
			grounded = false;
		}
		
		// groundedBack tests a single foot line chosen by facing: groundCheck1 when facing right,
		// groundCheck2 otherwise.
		if((facingRight && Physics2D.Linecast(myTransform.position, groundCheck1.position, 1 << LayerMask.NameToLayer("Ground"))) ||
		   (facingRight && Physics2D.Linecast(myTransform.position, groundCheck1.position, 1 << LayerMask.NameToLayer("GroundItem"))) ||
		   (!facingRight && Physics2D.Linecast(myTransform.position, groundCheck2.position, 1 << LayerMask.NameToLayer("Ground"))) ||
		   (!facingRight && Physics2D.Linecast(myTransform.position, groundCheck2.position, 1 << LayerMask.NameToLayer("GroundItem"))))
		{
			groundedBack = true;
		}else{
			groundedBack = false;
		}
		
		
		anim.SetBool("Grounded", grounded);
		
		if(!grounded)
		{
			// lastPosition only updates while airborne, so the first airborne frame compares
			// against the height from the previous time in the air.
			up = myTransform.position.y - lastPosition > 0;
			lastPosition = myTransform.position.y;
			anim.SetBool("Up", up);
		}
		
		// The counter increments once per frame and resets on every blocked frame.
		timeToJump ++;
		if(BlockInputs.blockInputs)
		{
			timeToJump = 0;
		}
		if(!BlockInputs.blockInputs && grounded && timeToJump > 1 && OperationController.playerActions.Jump.WasPressed)
		{
			jump = true;
		}
		// The girl's shot flies along her facing, as a tower's rocket does; like Jump, it ignores a press
		// on the first unblocked frame.
		if(!BlockInputs.blockInputs && !ghost && timeToJump > 1 && OperationController.playerActions.Shot.WasPressed)
		{
			Rigidbody2D instance = Instantiate(rocket, frontCheck1.position, Quaternion.Euler(0, 0, facingRight ? 0 : 180)) as Rigidbody2D;
			instance.velocity = new Vector2(facingRight ? 15 : -15, 0);
		}
		
		if(PlayerHealth.health > 0)
		{
			Sound();
		}else{
			audio.volume = 0f;
		}
		
		// moving requires a horizontal speed above 1 unit per second; StepSmoke depends on it.
		if(Mathf.Abs(rigidbody2D.velocity.x) > 1)
		{
			moving = true;
		}else{
			moving = false;
		}
	}
	
	void OnCollisionStay2D(Collision2D coll)
	{
		if(coll.gameObject.name == "Bottom")
		{
			// Each FixedUpdate clears this flag, so it reflects only contacts reported since the
			// last physics step.
			onTerrain = true;
		}
	}
	
	void FixedUpdate()
	{
		if(!BlockInputs.blockInputs && !blockHorizontalInputs)
		{
			InputsController();
		}else{
			n = 0;
		}
		
		h = n;
		
		// Example: n 0.3, k 0 and maxSpeed 4 give h 1.2. The animator receives 1.2, and the floor
		// below then raises h to 1.5.
		h = (h + k) * maxSpeed;
		
		anim.SetFloat("Speed", Mathf.Abs(h));
		
		// Any nonzero speed smaller in magnitude than 1.5 is raised to 1.5.
		if(h > 0 && h < 1.5f)
		{
			h = 1.5f;
		}
		if(h < 0 && h > -1.5f)
		{
			h = -1.5f;
		}
		
		if(Physics2D.Linecast(myTransform.position, frontCheck1.position, 1 << LayerMask.NameToLayer("Ground")) ||
		   Physics2D.Linecast(myTransform.position, frontCheck2.position, 1 << LayerMask.NameToLayer("Ground")))
		{
			bumped = true;
		}else{
			bumped = false;
		}

		// Against a Ground wall, speed is cut to ±0.01 when not rising and the facing foot line is
		// clear. While rising it is capped at ±2; when not rising with that foot line touching
		// ground, it is left unchanged.
		if(bumped)
		{
			if(!up)
			{
				if(!groundedBack)
				{
					h = Mathf.Clamp(h, -0.01f, 0.01f);
				}
			}else{
				h = Mathf.Clamp(h, -2f, 2f);
			}
		}
				
		if(blockHorizontalInputs)
		{
			h = 0;
		}
		
		// Velocity is written only for a nonzero h; at zero the current horizontal velocity is
		// left to physics.
		if(h > 0) 
		{
			rigidbody2D.velocity = new Vector2(h, rigidbody2D.velocity.y);
			if(!facingRight)
			{
				Flip();
			}
		}
		else if(h < 0)
		{
			rigidbody2D.velocity = new Vector2(h, rigidbody2D.velocity.y);
			if(facingRight)
			{
				Flip();
			}
		}
		
		if(jump)
		{
			rigidbody2D.AddForce(new Vector2(0, jumpForce));
			StartCoroutine(GetComponent<PlayerHealth>().ChangeHead(1, true));
			// Random.Range with ints excludes the upper bound, so this picks an index from 1 to
			// Length - 1. Index 0 is kept for the landing sound, and the array needs at least two
			// clips.
			int t = UnityEngine.Random.Range(1, jumpClips.Length);
			AudioSource.PlayClipAtPoint(jumpClips[t], myTransform.position);
			jump = false;
		}
		
		StepSmoke();
	}
	
	private void StepSmoke()
	{
		if(ParticleSystem != null)
		{
			// Dust starts only when all four hold: it isn't playing, there is terrain contact, the
			// footsteps are audible, and the character is moving. It stops as soon as any of them
			// fails.
			if(!ParticleSystem.isPlaying && onTerrain && audio.volume > 0 && moving)
			{
				ParticleSystem.Play();
			}else if(ParticleSystem.isPlaying && audio.volume <= 0 || 
			         ParticleSystem.isPlaying && !onTerrain ||
			         ParticleSystem.isPlaying && !moving)
			{
				ParticleSystem.Stop();
			}
		}
		onTerrain = false;
	}
	
	void OnDisable()
	{
		if(ParticleSystem != null && ParticleSystem.isPlaying)
		{
			ParticleSystem.Stop();
		}
	}

	private void InputsController()
	{
		m = OperationController.playerActions.Move.Value;
		
		// The axis is quantized to -1, 0 or 1 with a dead zone of 0.004.
		if(m > 0.004f)
		{
			m = 1f;
		}else if(m < -0.004f)
		{
			m = -1f;
		}else{
			m = 0;
		}
		
		// Reversing direction restarts the ramp from 0. n then grows by 0.1 per physics step,
		// reaching full input after 10 steps.
		if(m > 0 && n < 0 || m < 0 && n > 0)
		{
			n = 0;
		}
		
		if(m != 0)
		{
			if(m > 0)
			{
				n += 0.1f;
			}else if(m < 0)
			{
				n -= 0.1f;
			}
		}else{
			// Releasing input drops n to 0 immediately, with no ramp down.
			n = 0;
		}
		n = Mathf.Clamp(n, -1f, 1f);
	}
	
	private void Sound()
	{
		if(grounded && h != 0 && !audio.isPlaying)
		{
			audio.Play();
		}else if(!grounded && !audio.mute || h == 0 && audio.isPlaying)
		{
			audio.Stop();
		}

		if(Time.timeScale == 0 && audio.isPlaying)
		{
			audio.Stop();
		}

		// The footstep volume fades in by 0.07 per frame while below 0.5: eight frames take it
		// from 0 to 0.56, and it resets to 0 when the sound stops.
		if(audio.isPlaying & walk < 0.5f)
		{
			walk += 0.07f;
		}else if(!audio.isPlaying)
		{
			walk = 0.0f;
		}
		
		audio.volume = walk;

		// The landing clip plays on the one frame where grounded turns true.
		if(grounded && !groundedLastTime)
		{
			AudioSource.PlayClipAtPoint(jumpClips[0], myTransform.position);
		}
		groundedLastTime = grounded;
	}
	
	/// <summary>
	/// Negating the x scale mirrors the children as well, so frontCheck1 and frontCheck2 always sit
	/// on the facing side.
	/// </summary>
	public void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = myTransform.localScale;
		theScale.x *= -1;
		myTransform.localScale = theScale;
	}
}
