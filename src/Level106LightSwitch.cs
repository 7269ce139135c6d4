/*
 * Cycles a sprite's color through eight entries on each Use, and ties a TvFlashing flicker and a
 * Sound2D component to the current index. Index 0 turns both off and stops the audio; any other
 * index turns them on.
 */
using UnityEngine;

public class Level106LightSwitch : MonoBehaviour 
{
    [SerializeField]private Color[] colors; 	
    int t;
    SpriteRenderer spriteRenderer;
    TvFlashing TvFlashing;
    Sound2D Sound2D;

	void Start () 
	{
        spriteRenderer = GetComponent<SpriteRenderer>();
        this.TvFlashing = GetComponent<TvFlashing>();
        this.Sound2D = GetComponent<Sound2D>();
    }
	
	public void Use () 
	{
        // t runs 0 to 7 and wraps, so colors needs at least eight entries; pressing at 7 gives 0.
        if (t == 7)
        {
            t = 0;
        }
        else
        {
            t += 1;
        }
        spriteRenderer.color = colors[t];
        if (t == 0 && TvFlashing.enabled)
        {
            TvFlashing.enabled = false;
        }
        else if (t != 0 && !TvFlashing.enabled)
        {
            TvFlashing.enabled = true;
        }

        // Indices 1, 2, 6 and 7 flicker over the wider 0.6 to 1.0 range; the rest use 0.6 to 0.75.
        if (t == 1 || t == 2 || t == 6 || t == 7)
        {
            this.TvFlashing.min = 0.6f;
            this.TvFlashing.max = 1.0f;
        }
        else
        {
            this.TvFlashing.min = 0.6f;
            this.TvFlashing.max = 0.75f;
        }
        Sounds();
	}
    void Sounds()
    {
        if (t != 0 && !Sound2D.enabled)
        {
            Sound2D.enabled = true;
        }
        else if (t == 0 && Sound2D.enabled)
        {
            Sound2D.enabled = false;
            // The audio is stopped only at the moment Sound2D is switched off.
            audio.Stop();
        }
    }
}
