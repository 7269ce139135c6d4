/*
 * Blinks between sprite 0 and sprite 1 while the door's ray reports opened, and shows sprite 0
 * otherwise. It also turns toward player1 whenever the player is at or below it and at or left of
 * it.
 */
using UnityEngine;

public class Level101Security : MonoBehaviour {
	
	[SerializeField]
	private Door Door;
	
	[SerializeField]
	private Sprite[] Sprites;
	private SpriteRenderer SpriteRenderer;
	
	private Vector3 lookPos;
	private float angle;
	
	private bool startBlink;
	private double blink;
	
	private Transform myTransform;
	private Transform playerTransform;
	
	void Start () {
		
		myTransform = transform;
		playerTransform = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
		SpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		
		if(Door.doorRay.opened)
			Blink(Sprites[1]);
		else
			SpriteRenderer.sprite = Sprites[0];
		if(playerTransform.position.y <= myTransform.position.y && playerTransform.position.x <= myTransform.position.x) {
			lookPos = playerTransform.position - myTransform.position;
			angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
			// For a player down-left, Atan2 gives −180 to −90 degrees. Adding 174 and clamping to
			// 0–30 means only players nearly level with it vary the turn: −160 becomes 14, and
			// straight down (−90 → 84) becomes 30.
			angle += 174f;
			angle = Mathf.Clamp(angle, 0f, 30f);
			myTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
	}
	
	void Blink (Sprite s) {
		
		// Both halves reduce to Time.time > blink, so the sprite flips every 0.25 s. The sound
		// plays on each switch to s.
		if((startBlink && Time.time > blink) || (!startBlink && Time.time > blink)) {
			blink = Time.time + 0.25;
			if(SpriteRenderer.sprite == Sprites[0]) {
				SpriteRenderer.sprite = s;
				audio.Play();
			}
			else
				SpriteRenderer.sprite = Sprites[0];
		}
	}
}
