/*
 * Swings a card back and forth about its y axis between two limits. Meanwhile its parent turns 6
 * degrees per frame toward 0 when front is set and toward -180 when it is not. The sprite is
 * Sprites[1] while the card's world y angle is between 90 and 270, and Sprites[0] otherwise.
 */
using UnityEngine;

public class Level109Card : MonoBehaviour 
{	
	[SerializeField]
	private float speed;
	[SerializeField]
	private float limitLeft;
	[SerializeField]
	private float limitRight;
	public bool front = true;
	private int direction = 1;
	private float rotation;
	private float parentRotation;
	private Transform myTransform;
	private Transform parentTransform;
	private SpriteRenderer SpriteRenderer;
	[SerializeField]
	private Sprite[] Sprites;
	
	private void Start()
	{
		myTransform = transform;
		parentTransform = myTransform.parent.transform;
		SpriteRenderer = GetComponent<SpriteRenderer>();
		
		if(!front)
		{
			// A card that starts on its back is turned 180 degrees, so the parent's rotation
			// matches parentRotation from the first frame.
			parentTransform.localRotation = Quaternion.Euler(0, 180, 0);
			parentRotation = -180f;
		}

	}
	
	private void Update()
	{
		// The limits are compared with the quaternion's y component, not with degrees. Direction
		// flips only when moving past a limit, so the swing does not stall at an edge.
		if((myTransform.localRotation.y < limitLeft && direction < 0) || (myTransform.localRotation.y > limitRight && direction > 0))
		{
			direction=direction*-1;
		}		

		rotation+=speed*direction;
		myTransform.localRotation = Quaternion.Euler(0, rotation, 0);

		if(front && parentRotation < 0)
			parentRotation+=6f;
		else
		if(!front && parentRotation > -180f)
			parentRotation-=6f;
		
		parentTransform.localRotation = Quaternion.Euler(0, parentRotation, 0); 

		if(myTransform.eulerAngles.y > 90f && myTransform.eulerAngles.y < 270f)
		{
			if(SpriteRenderer.sprite != Sprites[1])
				SpriteRenderer.sprite = Sprites[1];
		}
		else
		{
			if(SpriteRenderer.sprite != Sprites[0])
				SpriteRenderer.sprite = Sprites[0];
		}	
	}
	
	public void Use() 
	{
		front = !front;
	}
}
