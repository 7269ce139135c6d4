using UnityEngine;

/// <summary>
/// Compass worked through a cutout.
/// </summary>
public class Level107Compass : MonoBehaviour
{
	public void Use ()
	{
	}
}
