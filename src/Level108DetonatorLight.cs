/*
 * A toggle light: red starts true, which hides the sprite, and each Use flips red and shows the
 * sprite only while it is not red.
 */
using UnityEngine;

public class Level108DetonatorLight : MonoBehaviour 
{
	private SpriteRenderer SpriteRenderer;
    public bool red = true;
    void Start()
    {
        SpriteRenderer = GetComponent<SpriteRenderer>();
        if (red)
        {
            SpriteRenderer.enabled = false;
        }
    }

    public void Use()
    {
        red = !red;
        SpriteRenderer.enabled = !red;
    }
}
