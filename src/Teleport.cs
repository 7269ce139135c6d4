using UnityEngine;

/// <summary>
/// Teleport worked from a stand or a camera action.
/// </summary>
public class Teleport : MonoBehaviour
{
	public void Use ()
	{
	}

	public void Finish ()
	{
	}
}
