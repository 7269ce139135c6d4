using UnityEngine;

/// <summary>
/// Once player1 reaches it, a death brings the girl back here alive instead of restarting the level;
/// the level's parts that a respawn resets are listed here.
/// </summary>
public class Checkpoint : MonoBehaviour
{
	[HideInInspector]
	public bool checkpointActive;

	[SerializeField]
	private float rebornDelay = 0.7f;
	[SerializeField]
	private PirateController[] pirateControllers = new PirateController[0];
	[SerializeField]
	private Hatch[] hatches = new Hatch[0];

	private GameObject player1;

	void Start ()
	{
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1;
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (!checkpointActive && col.gameObject == player1 && player1.GetComponent<PlayerHealth>().health > 0)
		{
			checkpointActive = true;
		}
	}

	/// <summary>
	/// The girl vanishes at once and comes back after rebornDelay, as the death panel comes after its
	/// delay; input stays blocked in between.
	/// </summary>
	public void PreStartReborn ()
	{
		BlockInputs.blockInputs = true;
		player1.SetActive(false);
		Invoke("Reborn", rebornDelay);
	}

	void Reborn ()
	{
		player1.transform.position = transform.position;
		player1.rigidbody2D.velocity = Vector2.zero;
		// A shield's extra health above 5 is kept.
		PlayerHealth PlayerHealth = player1.GetComponent<PlayerHealth>();
		if (PlayerHealth.health < 5)
		{
			PlayerHealth.health = 5;
		}
		player1.SetActive(true);

		for (int i = 0; i < pirateControllers.Length; i++)
		{
			pirateControllers[i].Reborn();
		}
		for (int i = 0; i < hatches.Length; i++)
		{
			hatches[i].Reborn();
		}

		BlockInputs.blockInputs = false;
	}
}
