/*
 * Boat that waits for Activate. Then, once player one stands grounded between x -6.4 and 1.6, it
 * starts its animation and sound 2 seconds later and its horizontal lift a second after that. Each
 * frame it copies the base's rotation and y to the collider, blinks its light until activated,
 * speeds the background fan up to 30 while running, and fades the audio once past x -16. When the
 * lift's local x is negative and player one is past x -15.7, it freezes the player at a fixed spot
 * and finishes the level once. Reborn resets the run state.
 */
using UnityEngine;

public class Level107Motorboat : MonoBehaviour 
{
    [SerializeField]private Transform boatBase;
    [SerializeField]private Transform boatCollider;
    [SerializeField]private BackgroundFan BackgroundFan;
    [SerializeField]private SpriteRenderer lightObject;
    [SerializeField]private Sprite[] LightSprite;
    [SerializeField]private AudioClip beep;
    [SerializeField]private AudioClip beep2;
    bool activated;
    [HideInInspector]public bool ready;
    bool run;
    bool finished;
    double blink;
    bool onoff;
    Animator anim;
    LiftHorizontal LiftHorizontal;
    private Transform player1;
    private PlayerControl PlayerControl;
    private Finish Finish;
	
	void Start()
	{
		anim = GetComponentInChildren<Animator>();
		LiftHorizontal = GetComponentInChildren<LiftHorizontal>();
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
		PlayerControl = player1.GetComponent<PlayerControl>();
		Finish = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().finish.GetComponent<Finish>();
	}
	
	void Update()
	{
		// The collider keeps its own x; only the rotation and y follow the bobbing base.
		boatCollider.rotation = boatBase.rotation;
		boatCollider.position = new Vector2(boatCollider.position.x, boatBase.position.y);
		if (!activated)
		{
			Blink();
		}
		if (run && BackgroundFan.speed < 30f)
		{
			// Adds 0.5 per frame, so starting from 0.5 it reaches 30 after 59 frames, at a rate
			// that depends on frame rate.
			BackgroundFan.speed += 0.5f;
		}
		if (boatBase.position.x < -16f && audio.volume > 0f)
		{	
			// Drops 0.002 per frame, so a full volume of 1 fades out over about 500 frames.
			audio.volume -= 0.002f;
		}
		if (!ready && activated)  
		{
			if  (player1.position.x > -6.4f)
			{
				if (player1.position.x < 1.6f && PlayerControl.grounded)
				{
					// Latches so Run1 is scheduled only once per attempt; Reborn clears it.
					ready = true;
					Invoke("Run1", 2f);
				}
			}
		}
		if (!finished) 
		{
			if (LiftHorizontal.transform.localPosition.x < 0)
			{
				if (player1.position.x < -15.7f)
				{
					finished = true;
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().enabled = false;
					GetComponentInChildren<LiftHorizontalCollider>().allowToMove = false;
					// The body is made kinematic before the player is moved so that physics no
					// longer drives it; its velocity is then zeroed.
					player1.rigidbody2D.isKinematic = true;
					player1.position = new Vector2(-19.6f, -21f);  
					player1.rigidbody2D.velocity = Vector2.zero;
					Finish.FinishLevel(0f);
				}
			}
		}
	}
	
	public void Reborn()
	{
		// Cancels pending Run1 and Run2 so that a reset during the startup delay does not start
		// the lift. activated and finished are left as they are.
		CancelInvoke("Run1");
		CancelInvoke("Run2");
		ready = false;
		run = false;
		anim.SetTrigger("RunOff");
		audio.Stop();
		audio.volume = 1f;
		LiftHorizontal.transform.localPosition = Vector2.zero;
		boatCollider.transform.localPosition = Vector2.zero;
		LiftHorizontal.direction = 0;
		LiftHorizontal.liftMoving = false;
		LiftHorizontal.audio.Stop();
		BackgroundFan.speed = 0.5f;
	}
	
    public void Activate()
    {
        activated = true;
        lightObject.sprite = LightSprite[2];
        AudioSource.PlayClipAtPoint(beep, transform.position); 
    }
    void Run1()
    {
        run = true;
        anim.SetTrigger("RunOn");
         AudioSource.PlayClipAtPoint(beep2, transform.position); 
        audio.Play();
        Invoke("Run2", 1f);
    }
	void Run2()
	{
		LiftHorizontal.Use();
	}
    void Blink()
    {
        // Alternates between sprites 0 and 1 every half second; Activate sets sprite 2.
        if (Time.time > blink)
        {
            blink = Time.time + .5f;
            onoff = !onoff;
            if (!onoff)
            {
                lightObject.sprite = LightSprite[0];
            }
            else
            {
                lightObject.sprite = LightSprite[1];
            }
        }
    }
}
