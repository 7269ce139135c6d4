using UnityEngine;

/// <summary>
/// A pooled dynamite stick, activated at a spawn position by DinamitePool; it explodes on the first
/// thing it hits and goes back to the pool.
/// </summary>
public class Dinamite : MonoBehaviour
{
	[SerializeField]
	private float radius = 1.5f;
	[SerializeField]
	private GameObject explosion;

	public void Activate (Vector3 spawnPos)
	{
		transform.position = spawnPos;
		transform.rotation = Quaternion.identity;
		rigidbody2D.velocity = Vector2.zero;
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		Explode();
	}

	public void Explode ()
	{
		Rocket.Blast(transform, radius, explosion);
		gameObject.SetActive(false);
	}
}
