using UnityEngine;

/// <summary>
/// Compass worked through a cutout: each Use switches it on or off (its animator's "On" and its
/// sound).
/// </summary>
public class Level107Compass : MonoBehaviour
{
	private bool on;

	private Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator> ();
	}

	public void Use ()
	{
		on = !on;
		anim.SetBool ("On", on);
		if (on)
			audio.Play ();
		else
			audio.Stop ();
	}
}
