using UnityEngine;

/// <summary>
/// A bomb laid by the player (layer 8, tag "Bomb"): explodes when its fuse has burnt, hurting what is
/// within radius.
/// </summary>
public class Bomb : MonoBehaviour
{
	[SerializeField]
	private float fuse = 2f;
	[SerializeField]
	private float radius = 1.5f;
	[SerializeField]
	private GameObject explosion;

	void Start ()
	{
		Invoke("Explode", fuse);
	}

	public void Explode ()
	{
		CancelInvoke("Explode");
		Rocket.Blast(transform, radius, explosion);
		// The player may lay the next one.
		GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.GetComponent<BombDrop>().bombLaid = false;
		Destroy(gameObject);
	}
}
