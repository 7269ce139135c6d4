using UnityEngine;

/// <summary>
/// Projectile of the towers, the guns and the girl's shot. An enemy rocket flies through enemies and
/// hurts only the girl; another hurts the enemy or object it hits.
/// </summary>
public class Rocket : MonoBehaviour
{
	[HideInInspector]
	public bool enemy;
	[SerializeField]
	private GameObject explosion;
	[SerializeField]
	private float lifeTime = 5f;

	void Start ()
	{
		// A rocket that hits nothing is gone after its lifetime.
		Destroy(gameObject, lifeTime);
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		// Trigger zones are flown through.
		if (col.isTrigger || enemy && col.tag == "Enemy")
		{
			return;
		}
		if (!enemy || col.GetComponent<PlayerHealth>() != null)
		{
			Hit(col.gameObject, transform);
		}
		Instantiate(explosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	/// <summary>
	/// Hurts what a rocket or a blast from source reaches: the girl, an enemy, or a dice, which is pushed.
	/// </summary>
	public static void Hit (GameObject go, Transform source)
	{
		if (go.GetComponent<PlayerHealth>() != null)
			go.GetComponent<PlayerHealth>().Hurt();
		if (go.GetComponentInParent<Blind>() != null)
			go.GetComponentInParent<Blind>().Hurt();
		if (go.GetComponentInParent<Beast>() != null)
			go.GetComponentInParent<Beast>().Hurt();
		if (go.GetComponentInParent<Pilot>() != null)
			go.GetComponentInParent<Pilot>().Hurt();
		if (go.GetComponentInParent<Tower>() != null)
			go.GetComponentInParent<Tower>().Hurt();
		if (go.GetComponent<Dice>() != null)
			go.GetComponent<Dice>().TakeDamage(source);
	}

	/// <summary>
	/// The explosion of a bomb or a dynamite at source: hurts what lies within radius and shakes the camera.
	/// </summary>
	public static void Blast (Transform source, float radius, GameObject explosion)
	{
		Instantiate(explosion, source.position, Quaternion.identity);
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().Shake(new Vector2(0f, -0.2f), 0.12f, false);
		foreach (Collider2D col in Physics2D.OverlapCircleAll(source.position, radius))
		{
			Hit(col.gameObject, source);
		}
	}
}
