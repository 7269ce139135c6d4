using UnityEngine;

/// <summary>
/// A pooled dynamite stick, activated at a spawn position by DinamitePool.
/// </summary>
public class Dinamite : MonoBehaviour
{
	public void Activate (Vector3 spawnPos)
	{
	}

	public void Explode ()
	{
	}
}
