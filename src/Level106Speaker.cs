using UnityEngine;

/// <summary>
/// Speaker worked through a cutout.
/// </summary>
public class Level106Speaker : MonoBehaviour
{
	public void Use ()
	{
	}
}
