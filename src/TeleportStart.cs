using UnityEngine;

/// <summary>
/// Enabled by StartPosition to bring player1 back from scale 0 at the start teleport: she grows to
/// full size while rising the 0.765 that StartPosition lowered her, with input blocked until then.
/// </summary>
public class TeleportStart : MonoBehaviour
{
	[SerializeField]
	private float growSpeed = 2f;

	private Transform player1;
	private float startY;

	void OnEnable ()
	{
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
		startY = player1.position.y;
		BlockInputs.blockInputs = true;
		player1.rigidbody2D.isKinematic = true;
		audio.Play();
	}

	void Update ()
	{
		float s = Mathf.MoveTowards(player1.localScale.y, 1f, growSpeed * Time.deltaTime);
		// A flipped girl keeps facing left.
		float x = player1.GetComponent<PlayerControl>().facingRight ? s : -s;
		player1.localScale = new Vector3(x, s, 1f);
		player1.position = new Vector3(player1.position.x, startY + 0.765f * s, player1.position.z);
		if (s >= 1f)
		{
			player1.rigidbody2D.isKinematic = false;
			BlockInputs.blockInputs = false;
			enabled = false;
		}
	}
}
