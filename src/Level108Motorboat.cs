/*
 * Boat that arrives at level start. It starts running in Start, stops its animation after 7.5
 * seconds, then stops its audio and beeps a second later. Each frame it copies the base's rotation
 * and y to the collider, winds the fan down toward 0.5 once stopped, and raises the audio volume
 * toward 1. When the lift reaches local x -14.2 it beeps once and begins blinking its light.
 */
using UnityEngine;

public class Level108Motorboat : MonoBehaviour 
{
    [SerializeField]private Transform boatBase;
    [SerializeField]private Transform boatCollider;
    [SerializeField]private BackgroundFan BackgroundFan;
    [SerializeField]private SpriteRenderer lightObject;
    [SerializeField]private Sprite[] LightSprite;
    [SerializeField]private AudioClip beep;
    [SerializeField]private AudioClip beep2;
    /// <summary>
    /// Starts true, so Blink stays off until the lift reaches -14.2.
    /// </summary>
    bool activated = true;
    bool run = true;
    double blink;
    bool onoff;
    Animator anim;
    LiftHorizontal LiftHorizontal;
	
	void Start()
	{
		anim = GetComponentInChildren<Animator>();
		LiftHorizontal = GetComponentInChildren<LiftHorizontal>();
		anim.SetTrigger("RunOn");
		Invoke("Stop1", 7.5f);
	}
	
	void Update()
	{
		boatCollider.rotation = boatBase.rotation;
		boatCollider.position = new Vector2(boatCollider.position.x, boatBase.position.y);
		if (!run && BackgroundFan.speed > 0.5f)
		{
			// Drops 0.1 per frame once stopped; from 30, for example, it reaches 0.5 after about
			// 295 frames.
			BackgroundFan.speed -= 0.1f;
		}
		if (!activated)
		{
			Blink();
		}
		if (audio.volume < 1)
		{
			audio.volume += 0.002f;
		}
		if (activated)
        {
            // Needs the lift's local x to equal -14.2; clearing activated makes the beep fire
            // once.
            if (LiftHorizontal.transform.localPosition.x == -14.2f)
                {
                    activated = false;
                    AudioSource.PlayClipAtPoint(beep, transform.position); 
                }
		}
	}
	
    void Stop1()
    {
        run = false;
        anim.SetTrigger("RunOff");
       Invoke("Stop2", 1f);
    }
    void Stop2()
    {
        audio.Stop();
        AudioSource.PlayClipAtPoint(beep2, transform.position); 
    }

    void Blink()
    {
        if (Time.time > blink)
        {
            // Alternates between sprites 0 and 1 every half second.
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
