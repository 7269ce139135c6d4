/*
 * Each Use advances a wrapping sprite index and asks the TV for channel n + 1, because the TV's
 * sprite 0 is its off picture.
 */
using UnityEngine;

public class Level104StandNumber : MonoBehaviour {
	
	[SerializeField]
	private Level104Tv Level104Tv;
	
	[SerializeField]
	private Sprite[] Sprites;
	private SpriteRenderer SpriteRenderer;
	private int n;
	
	void Start () {
		
		SpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	public void Use () {
		
		n++;
		if(n >= Sprites.Length)
			n = 0;
		SpriteRenderer.sprite = Sprites[n]; 
		// With three sprites, n runs 1, 2, 0, which gives channels 2, 3, 1.
		Level104Tv.SwitchChannel(n + 1);
	}
}
