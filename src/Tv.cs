/*
 * Use(n) shows Sprites[n] on the child "Number" and stores n in number; n must index Sprites.
 */
using UnityEngine;

public class Tv : MonoBehaviour
{
	public int number;

	public Sprite[] Sprites;

	SpriteRenderer SpriteRenderer;

	void Start()
	{
		SpriteRenderer = transform.Find("Number").GetComponent<SpriteRenderer>();
	}

	public void Use (int n)
	{
		SpriteRenderer.sprite = Sprites[n];
		number = n;
	}
}
