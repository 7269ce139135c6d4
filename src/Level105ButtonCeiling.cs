/*
 * A player collision presses the button: it shows the pressed sprite, steps the table through
 * sprites 0, 1, 2, plays the sound, and after 0.18 s shows the released sprite. oneTime ignores
 * hits during that window.
 */
using UnityEngine;
using System.Collections;

public class Level105ButtonCeiling : MonoBehaviour {

	[SerializeField]
	private Sprite[] TableSprites;
	[SerializeField]
	private SpriteRenderer TableSpriteRenderer;
	[SerializeField]
	private Sprite[] ButtonSprites;
	private SpriteRenderer ButtonSpriteRenderer;
	private int i;
	
	private bool oneTime;
	
	void Start () {
		
		ButtonSpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	void OnCollisionEnter2D (Collision2D col) {
		
		if(!oneTime && col.gameObject.tag == "Player")
			StartCoroutine("Use");
	}
	
	IEnumerator Use () {
		
		oneTime = true;
		ButtonSpriteRenderer.sprite = ButtonSprites[1];
		// The table sprite is set before i increments, so the first press shows TableSprites[0]
		// and i wraps after 2.
		TableSpriteRenderer.sprite = TableSprites[i];
		i++;
		if(i > 2)
			i = 0;
		audio.Play();
		yield return new WaitForSeconds(0.18f);
		ButtonSpriteRenderer.sprite = ButtonSprites[0];
		oneTime = false;
	}
}
