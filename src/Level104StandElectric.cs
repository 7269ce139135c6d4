/*
 * Each Use toggles the power: it advances the stand's sprite, switches the TV, flips the antenna's
 * "On" bool with matching waves, and while on plays a sound every second.
 */
using UnityEngine;

public class Level104StandElectric : MonoBehaviour {
	
	[SerializeField]
	private Level104Tv Level104Tv;
	
	[SerializeField]
	private Animator Antenna;
	
	[SerializeField]
	private ParticleSystem Waves;
	
	[SerializeField]
	private Sprite[] Sprites;
	private SpriteRenderer SpriteRenderer;
	private int n;
	
	private bool on;
	
	void Start () {
		
		SpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	public void Use () {
		
		// Sounds repeats every second while on; each switch cancels the pending one, so one chain runs.
		on = !on;
		CancelInvoke("Sounds");
		if(on)
			Invoke("Sounds", 1f);
		
		// n wraps at Sprites.Length, so with two sprites presses alternate between 1 and 0.
		n++;
		if(n >= Sprites.Length)
			n = 0;
		SpriteRenderer.sprite = Sprites[n];
		Level104Tv.OnOff();
		Antenna.SetBool("On", !Antenna.GetBool("On"));
		// The waves follow the antenna bool as read back after the flip, not the on field.
		if(Antenna.GetBool("On"))
			Waves.Play();
		else 
			Waves.Stop();
	}
	
	void Sounds () {
		if(on) {
			audio.Play();
			Invoke("Sounds", 1f);
		}
	}
}
