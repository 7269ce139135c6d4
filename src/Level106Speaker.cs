using UnityEngine;

/// <summary>
/// Speaker worked through a cutout: each Use switches its sound on or off.
/// </summary>
public class Level106Speaker : MonoBehaviour
{
	private bool on;

	public void Use ()
	{
		on = !on;
		if (on)
			audio.Play ();
		else
			audio.Stop ();
	}
}
