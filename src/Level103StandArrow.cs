/*
 * Shows sprite 1 while the lift moves up, sprite 2 while it moves down, and sprite 0 when it is
 * stopped.
 */
using UnityEngine;

public class Level103StandArrow : MonoBehaviour {
	
	[SerializeField]
	private Sprite[] Sprites;
	private SpriteRenderer SpriteRenderer;
	
	[SerializeField]
	private Lift Lift;
	
	void Start () {
		
		SpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		
		// Each branch assigns only when the sprite differs. A moving lift with direction 0 matches
		// no branch, so the sprite is left unchanged.
		if(Lift.liftMoving && Lift.direction > 0 && SpriteRenderer.sprite != Sprites[1])
			SpriteRenderer.sprite = Sprites[1];
		else if(Lift.liftMoving && Lift.direction < 0 && SpriteRenderer.sprite != Sprites[2])
			SpriteRenderer.sprite = Sprites[2];
		else if(!Lift.liftMoving && SpriteRenderer.sprite != Sprites[0])
			SpriteRenderer.sprite = Sprites[0];
	}
}
