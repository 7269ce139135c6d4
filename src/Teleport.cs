using UnityEngine;

/// <summary>
/// The teleport out of a level: Use switches it on (from a stand or a camera action), and the girl
/// standing in it then shrinks away while the level finishes.
/// </summary>
public class Teleport : MonoBehaviour
{
	[SerializeField]
	private float shrinkSpeed = 2f;
	[SerializeField]
	private float finishDelay = 1f;

	private bool on;
	private bool teleporting;
	private Panel Panel;
	private Transform player1;

	void Start ()
	{
		Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		player1 = Panel.player1.transform;
	}

	public void Use ()
	{
		if (!on)
		{
			on = true;
			GetComponent<Animator>().SetTrigger("On");
			audio.Play();
		}
	}

	void OnTriggerStay2D (Collider2D col)
	{
		if (on && col.gameObject == player1.gameObject && player1.GetComponent<PlayerHealth>().health > 0)
		{
			Finish();
		}
	}

	/// <summary>
	/// Runs once: freezes the girl where she stands and finishes the level after finishDelay.
	/// </summary>
	public void Finish ()
	{
		if (!teleporting)
		{
			teleporting = true;
			BlockInputs.blockInputs = true;
			player1.GetComponent<PlayerControl>().h = 0;
			player1.rigidbody2D.velocity = Vector2.zero;
			player1.rigidbody2D.isKinematic = true;
			audio.Play();
			Panel.finish.GetComponent<Finish>().FinishLevel(finishDelay);
		}
	}

	void Update ()
	{
		// The sign of the x scale is the way she faces; both axes shrink to 0.
		if (teleporting && player1.localScale.y > 0)
		{
			float s = Mathf.MoveTowards(player1.localScale.y, 0, shrinkSpeed * Time.deltaTime);
			player1.localScale = new Vector3(Mathf.Sign(player1.localScale.x) * s, s, player1.localScale.z);
		}
	}
}
