/*
 * Drives a flying enemy that patrols between two walls and bobs around a target height, horizont.
 * Update moves it through Flying, Walls and Detection, and FixedUpdate turns FlySpeed and facing
 * into velocity. When player one comes within 4 units inside the limit box, it chases at higher
 * speed and re-aims its height at the player. Reaching set HP values triggers timed self-heals
 * that pause detection. At zero HP it falls under physics and its light blinks.
 */
using System.Collections;
using UnityEngine;

public class Pilot : MonoBehaviour 
{
	private bool detection;
	[HideInInspector]
	public bool dead;
	[SerializeField]
	private float additionalSpeed;
	public int HP = 1;
	[SerializeField]
	private float BackTimeMin = 2f;
	[SerializeField]
	private float BackTimeMax = 2f;
	
	[HideInInspector]
	public float MoveSpeed = 2.4f;
	[HideInInspector]
	public float verticalOutsideSpeed = 3f;
	public float horizontOffset = 0.4f;
	[HideInInspector]
	public float horizont;
	[SerializeField]
	private float leftWall;
	[SerializeField]
	private float rightWall;
	[SerializeField]
	private float leftLimit;
	[SerializeField]
	private float rightLimit;
	[SerializeField]
	private float topLimit;
	[SerializeField]
	private float bottomLimit;
	
	private float horizontStart;
	private bool startBlink;
	/// <summary>
	/// Time of the next light toggle after death.
	/// </summary>
	private double blink;
	[SerializeField]
	private int order;
	[SerializeField]
	private BlindPool blindPool;
	[SerializeField]
	private Sprite headDead;
	[SerializeField]
	private SpriteRenderer head;
	[SerializeField]
	private GameObject lightOn;
	[SerializeField]
	private ParticleSystem heal;
	private Animator anim;
	private bool up;
	[HideInInspector]
	public bool allowDetection = true;
	[HideInInspector]
	public bool hp8;
	[HideInInspector]
	public bool hp6;
	[HideInInspector]
	public bool hp5;
	[HideInInspector]
	public bool hp3;
	private bool hp6Restored;
	
	private Transform myTransform;
	private Transform player1;
	private ScorePanel scoreKills;
	private PlayerHealth PlayerHealth1;
	
	private EnemyHealthBar EnemyHealthBar;

	[SerializeField]
	AudioClip healSound;
	[SerializeField]
	AudioClip[] blindHit;
	[SerializeField]
	AudioClip pilotDetection;
	[SerializeField]
	AudioClip blindJump;
	[SerializeField]
	AudioClip blindDead;
	
	/// <summary>
	/// Vertical velocity; its sign is the current vertical direction. It is also fed to the
	/// animator.
	/// </summary>
	private float FlySpeed = 1f;
			
	private void Start()
	{
		
		anim = GetComponentInChildren<Animator>();
		
		myTransform = transform;
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
		
		PlayerHealth1 = player1.GetComponent<PlayerHealth>();
		scoreKills = GameObject.FindGameObjectWithTag("Panel").GetComponent<ScorePanel>();
		
		EnemyHealthBar =  GetComponentInChildren<EnemyHealthBar>();
		
		// Patrol height, restored when a chase ends and by Hurt and GiveDamage.
		horizontStart = horizont;
		Sprite();
		AnimSpeed();
		
		DetectedHorizont();
		
		// additionalSpeed is added once here; Detection rebuilds MoveSpeed from fixed values plus
		// it.
		MoveSpeed = MoveSpeed + additionalSpeed;
	}
		
	private void Sprite()
	{
		
		int amount;
		
		if(blindPool != null)
		{
			// Gives each pilot its own band of sorting orders. For example, a pool amount of 3 and
			// order 1 give (3+1+1)*10 = 50 added to every child sprite.
			amount = (blindPool.amount + 1 + order) * 10;
		}
		else
		{
			amount = 0;
		}

		SpriteRenderer[] sprites;

		sprites = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer sprite in sprites)
		{
			sprite.sortingOrder += amount;
		}
		
		ParticleSystem[] particles;
			particles = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
		{
			particle.renderer .sortingOrder = amount;
		}
		if(lightOn != null)
		{
			lightOn.SetActive(false);
		}
	}
	
	private void AnimSpeed()
	{
		if(gameObject.activeSelf)
		{
			anim.SetFloat("FlySpeed", FlySpeed);
		}
		// Reschedules itself every 0.1 s; the activeSelf check only skips the animator write.
		Invoke("AnimSpeed", 0.1f);
	}
		
	private void Update()
	{
		if(!dead)
		{
			Flying();
			Walls();
			Detection();
		}
		else
		{
			Blink();
		}
		// Death sets dead, so it runs only once.
		if(HP <=0 && !dead)
		{
			Death();
		}
		
		HealthRestore();
	}
	
	/// <summary>
	/// Each threshold fires once until its flag is cleared. Heal also schedules one point at 2 s.
	/// HP 8 gains 1 point; HP 6 gains 2, at 2 s and 4 s; HP 3 gains 3, right away, at 2 s and at 4
	/// s.
	/// </summary>
	private void HealthRestore()
	{
		if(!hp8 && HP == 8)
		{
			hp8 = true;
			StartCoroutine(Heal());
		}
		
		if(!hp6 && HP == 6)
		{
			hp6 = true;
			StartCoroutine(Heal());
			Invoke("AddHealth", 4f);
			Invoke("Hp6Restored", 4);
		}
		
		// The HP 5 heal waits until hp6Restored is set, 4 s after the HP 6 heal started.
		if(!hp5 && HP == 5 && hp6Restored)
		{
			hp5 = true;
			StartCoroutine(Heal());
			Invoke("AddHealth", 4f);
		}
		
		if(!hp3 && HP == 3)
		{
			hp3 = true;
			Invoke("AddHealth", 0);
			StartCoroutine(Heal());
			Invoke("AddHealth", 4f);
		}
	}
	private void Hp6Restored()
	{
		hp6Restored = true;
	}
	private IEnumerator Heal()
	{
		// Detection is blocked for 8 s, and Detection ends an ongoing chase while this flag is
		// false.
		allowDetection = false;
		Invoke("AddHealth", 2);
		yield return new WaitForSeconds(8f);
		allowDetection = true;
		
	}
	
	private void AddHealth()
	{
		// Heals that were scheduled before death or deactivation add nothing.
		if(gameObject.activeSelf && !dead)
		{
			HP = HP + 1;
			heal.Play();
		
			AudioSource.PlayClipAtPoint(healSound, myTransform.position);
		}
	}
	
	private void FixedUpdate()
	{
		if(!dead)
		{
			// The horizontal sign comes from localScale.x, so Flip reverses travel.
			rigidbody2D.velocity= new Vector2(myTransform.localScale.x * MoveSpeed, FlySpeed);
		}
		
	} 
	
	private void Walls()
	{
		// Turns only when heading outward, which stops repeated flips past the limit. On patrol
		// the limits are the walls; in a chase they are 4 units either side of the player.
		if(!detection && myTransform.position.x > rightWall && myTransform.localScale.x > 0f ||
		!detection && myTransform.position.x < leftWall && myTransform.localScale.x < 0f ||
		detection && myTransform.position.x > player1.position.x + 4f && myTransform.localScale.x > 0f ||
		detection && myTransform.position.x < player1.position.x - 4f && myTransform.localScale.x < 0f)
		{
			Flip();
		}
	}
	
	private void Flying()
	{
		// Past the band horizont ± horizontOffset and still moving away, the vertical direction
		// reverses. Outside the band, speed grows with distance times verticalOutsideSpeed.
		// Inside, it peaks at the centre: with offset 0.4 it is 1.0 at the centre and 0.2 at the
		// edge.
		if(myTransform.position.y > horizont + horizontOffset && FlySpeed > 0 ||
		myTransform.position.y < horizont - horizontOffset && FlySpeed < 0)
		{
			FlySpeed = -FlySpeed;
		}
		if(myTransform.position.y > horizont + horizontOffset ||
		myTransform.position.y < horizont - horizontOffset)
		{
			if(FlySpeed > 0)
			{
				FlySpeed = Mathf.Abs(myTransform.position.y - horizont) * verticalOutsideSpeed;
			}
			else
			{
				FlySpeed = -Mathf.Abs(myTransform.position.y - horizont) * verticalOutsideSpeed;
			}
		}
		else
		{
			if(FlySpeed > 0)
			{
				FlySpeed = 2.5f * horizontOffset - Mathf.Abs(myTransform.position.y - horizont) * 5f * horizontOffset;
			}
			else
			{
				FlySpeed = -2.5f * horizontOffset + Mathf.Abs(myTransform.position.y - horizont) * 5f * horizontOffset;
			}
		}
	}
	
	private void Detection()
	{
		// A chase starts within 4 units of the player and ends beyond 5, so the gap stops it from
		// toggling at the edge. The player must also be inside the limit box, alive and available.
		if(allowDetection && !detection &&
		myTransform.position.x > player1.position.x - 4f && myTransform.position.x < player1.position.x + 4f &&
		player1.position.x < rightLimit && player1.position.x > leftLimit && 
		player1.position.y > bottomLimit && player1.position.y < topLimit && 
		PlayerHealth1.health > 0 && PlayerHealth1.available)
		{
			detection = true;
			// Aims 0.2 to 1 unit above the player.
			horizont = player1.position.y + Random.Range(0.2f, 1f);
			MoveSpeed = 3.6f + additionalSpeed;
			lightOn.SetActive(true);
			AudioSource.PlayClipAtPoint(blindJump, myTransform.position, audio.volume);
			if(pilotDetection != null) 
			{
				AudioSource.PlayClipAtPoint(pilotDetection, myTransform.position, audio.volume);
			}
		}
		else if(!allowDetection && detection ||
		detection && myTransform.position.x < player1.position.x - 5f ||
		detection && myTransform.position.x > player1.position.x + 5f ||
		detection && player1.position.x > rightLimit ||
		detection && player1.position.x < leftLimit ||
		detection && player1.position.y < bottomLimit ||
		detection && player1.position.y > topLimit)
		{
			detection = false;
			horizont = horizontStart;
			MoveSpeed = 2.4f + additionalSpeed;
			lightOn.SetActive(false);
			AudioSource.PlayClipAtPoint(blindJump, myTransform.position, audio.volume);
		}
	}
	
	private void DetectedHorizont()
	{
		if(detection)
		{
			// Re-aims only when the target height is more than 1 unit off the player. It then
			// reschedules itself after a random BackTimeMin to BackTimeMax delay.
			if(Mathf.Abs(horizont - player1.position.y) > 1f) 
			{
				horizont = player1.position.y + Random.Range(0.2f, 1f);
				AudioSource.PlayClipAtPoint(blindJump, myTransform.position, audio.volume);
			}
		}
		Invoke("DetectedHorizont", Random.Range(BackTimeMin, BackTimeMax));
	}
	
	public void Flip()
	{
		Vector3 theScale = myTransform.localScale;
		theScale.x = theScale.x * -1;
		myTransform.localScale = theScale;
		if(EnemyHealthBar != null)
		{
			EnemyHealthBar.Flip();
		}
	}
	
	public void Hurt()
	{
		// Update sees HP at zero or below and calls Death.
		HP--;
		horizont = horizontStart;
	}
	
	public void Death()
	{
		dead = true;
		
		head.sprite = headDead;
		lightOn.SetActive(false);
		
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
		{
			particle.Stop();
		}
			
		Collider2D[] colliders = GetComponents<Collider2D>();
		foreach(Collider2D collider in colliders)
		{
			collider.isTrigger = true;
		}
		
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer renderer in renderers)
		{
			renderer.sortingLayerName = "Character";
		}
		
		// Hands the body to physics: free rotation, a spin whose direction follows the facing, and
		// an upward push.
		rigidbody2D.isKinematic = false;
		rigidbody2D.fixedAngle = false;
		rigidbody2D.AddTorque(Random.Range(100, 150) * myTransform.localScale.x);
		rigidbody2D.AddForce(new Vector2(0, 300));
		
		audio.Stop();
		audio.loop = false;
		audio.clip = blindDead;
		audio.Play();
		scoreKills.scoreKills++;
		
		if(heal != null && heal.isPlaying==true)
		{
			heal.gameObject.SetActive(false);
		}
	}
	
	public void GiveDamage()
	{
		anim.SetTrigger("Light");
		AudioSource.PlayClipAtPoint(blindHit[Random.Range(0, blindHit.Length)], myTransform.position);
		horizont = horizontStart;
	}
	
	private void Blink()
	{
		// Toggles lightOn every 0.2 s.
		if(startBlink && Time.time > blink || !startBlink && Time.time > blink)
		{
			blink = Time.time + 0.2;
			if(lightOn.activeSelf)
			{
				lightOn.SetActive(false);
			}
			else
			{
				lightOn.SetActive(true);
			}
		}
	}
}
