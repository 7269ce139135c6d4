/*
 * Sprite 0 is the off screen. currentSprite holds the chosen channel (starting at 1) and is shown
 * at the next switch-on, and Sound2D is enabled only while on.
 */
using UnityEngine;

public class Level104Tv : MonoBehaviour {
	
	[SerializeField]
	private Sprite[] Sprites;
	private	bool on;
	private int currentSprite = 1;
	private SpriteRenderer SpriteRenderer;
	
	private Sound2D Sound2D;

	void Start () {
	
		SpriteRenderer = GetComponent<SpriteRenderer>();
		Sound2D = GetComponent<Sound2D>();
	}
	
	public void OnOff () {
		
		if(!on)
			SpriteRenderer.sprite = Sprites[currentSprite];
		else SpriteRenderer.sprite = Sprites[0]; 
		on = !on;
		Sound2D.enabled = on;		
	}
	
	public void SwitchChannel (int n) {
		
		currentSprite = n;
		// A channel chosen while off is stored but not shown until OnOff.
		if(on)
			SpriteRenderer.sprite = Sprites[n];   
	}
}
