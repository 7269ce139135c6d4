/*
 * Use steps t through 0–6 cyclically, starting from 4, and sets both colors from arrays that need
 * seven entries. The Cutout is unblocked only at index 3, which six presses reach from the start:
 * 5, 6, 0, 1, 2, 3.
 */
using UnityEngine;

public class Level106DrumLight : MonoBehaviour {
	
	[HideInInspector]
	public bool beenUsed;
	
	[SerializeField]
	private SpriteRenderer lightBack;
	
	[SerializeField]
	private Color[] colors;
	[SerializeField]
	private Color[] colorsBack;
	
	[SerializeField]
	private Cutout Cutout;
	
	private int t = 4;
	
	private SpriteRenderer spriteRenderer;
	
	void Start () {
		
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.color = colors[t];
		lightBack.color = colorsBack[t];
		Cutout.blockUse = true;
	}
	
	public void Use () {
		
		// beenUsed is set on the first Use and never cleared.
		beenUsed = true;
		if(t == 6)
			t = 0;
		else
			t++;
		spriteRenderer.color = colors[t];
		lightBack.color = colorsBack[t];
		if(t == 3)
			Cutout.blockUse = false;
		else
			Cutout.blockUse = true;
	}
}
