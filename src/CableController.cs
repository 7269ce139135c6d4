using UnityEngine;

/// <summary>
/// Controls the cable, worked through a cutout.
/// </summary>
public class CableController : MonoBehaviour
{
	public void Use ()
	{
	}
}
