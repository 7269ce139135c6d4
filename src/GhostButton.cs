using UnityEngine;

/// <summary>
/// The Ghost action on player1: switches between the girl and the ghost (player2). Levels forbid the
/// switch by disabling this component.
/// </summary>
public class GhostButton : MonoBehaviour
{
	[HideInInspector]
	public bool ghost;
	[HideInInspector]
	public bool ghostExplosionAllow = true;
	[SerializeField]
	private GameObject ghostExplosion;

	private GameObject player2;
	private PlayerControl playerControl;
	private PlayerHealth playerHealth;

	void Start ()
	{
		player2 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player2;
		playerControl = GetComponent<PlayerControl>();
		playerHealth = GetComponent<PlayerHealth>();
	}

	void Update ()
	{
		if (!BlockInputs.blockInputs && playerHealth.health > 0 && OperationController.playerActions.Ghost.WasPressed)
		{
			UseGhostButton();
		}
	}

	/// <summary>
	/// The ghost rises where the girl stands and she is left as a body (tag "Body") that takes no
	/// input; used again, the ghost returns to her.
	/// </summary>
	public void UseGhostButton ()
	{
		if (!ghost)
		{
			ghost = true;
			tag = "Body";
			playerControl.enabled = false;
			rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
			player2.transform.position = transform.position;
			player2.rigidbody2D.velocity = Vector2.zero;
			player2.SetActive(true);
		}
		else
		{
			ToGirl();
		}
	}

	/// <summary>
	/// Forced return of the ghost: it explodes where it is, unless ghostExplosionAllow was cleared for
	/// this one return.
	/// </summary>
	public void PreTransform ()
	{
		if (ghost)
		{
			if (ghostExplosionAllow)
			{
				Instantiate(ghostExplosion, player2.transform.position, Quaternion.identity);
			}
			ToGirl();
		}
		ghostExplosionAllow = true;
	}

	void ToGirl ()
	{
		ghost = false;
		tag = "Player";
		playerControl.enabled = true;
		player2.SetActive(false);
	}
}
