using UnityEngine;

/// <summary>
/// Controls the cable, worked through a cutout: each use pulls the cable in out of the enemies'
/// reach, or lets it down again. A dead cable stays gone.
/// </summary>
public class CableController : MonoBehaviour
{
	[SerializeField]
	private Cable Cable;

	public void Use ()
	{
		if (!Cable.dead)
		{
			Cable.gameObject.SetActive(!Cable.gameObject.activeSelf);
		}
	}
}
