using UnityEngine;
using System.Collections;

/// <summary>
/// Health of the girl (player1); 0 is dead. The HUD shows one sprite per value.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public int health;
	[HideInInspector]
	public bool available;
	[SerializeField]
	private float unavailableTime = 1f;

	private Animator anim;
	private KillTriggerMain killTriggerMain;

	void Awake ()
	{
		anim = GetComponentInChildren<Animator>();
	}

	void Start ()
	{
		// The ghost (player2) is never hurt.
		available = tag == "Player";
	}

	/// <summary>
	/// Shows head number head on the body's animator (0 the usual one, 1 jumping, 2 hurt, 3 dead); with
	/// reset the usual head comes back 0.5 s later.
	/// </summary>
	public IEnumerator ChangeHead (int head, bool reset)
	{
		anim.SetInteger("Head", head);
		if (reset)
		{
			yield return new WaitForSeconds(0.5f);
			anim.SetInteger("Head", 0);
		}
	}

	/// <summary>
	/// One health less from a rocket, a blast, an enemy or a door's rays; then she can't be hurt for
	/// unavailableTime. The camera shakes, and at 0 the girl dies.
	/// </summary>
	public void Hurt ()
	{
		if (!available || health <= 0)
		{
			return;
		}
		health--;
		available = false;

		Panel panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
		bool reborn = panel.Checkpoint != null && panel.Checkpoint.checkpointActive;
		// lastHealth freezes the camera on the dead girl, unless she is reborn at the checkpoint.
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().Shake(new Vector2(0.1f, 0), 0.2f, health == 0 && !reborn);

		if (health > 0)
		{
			StartCoroutine(ChangeHead(2, true));
			Invoke("Available", unavailableTime);
		}
		else
		{
			Death(panel, reborn);
		}
	}

	void Available ()
	{
		available = true;
	}

	/// <summary>
	/// As KillTrigger does for hazards: the ghost is brought back to a dead body first, then the girl
	/// is reborn at the active checkpoint, or the death panel opens.
	/// </summary>
	void Death (Panel panel, bool reborn)
	{
		bool body = tag != "Player";
		if (body)
		{
			GetComponent<GhostButton>().PreTransform();
		}
		if (reborn)
		{
			available = true;
			panel.Checkpoint.PreStartReborn();
		}
		else
		{
			StartCoroutine(ChangeHead(3, false));
			killTriggerMain = GameObject.Find("KillTriggerMain").GetComponent<KillTriggerMain>();
			killTriggerMain.mainText = LanguageManager.GetText(body ? "bodyDied" : "girlDied");
			// The death panel appears after 0.7 s, as for a hazard.
			Invoke("KillTriggerPanelOnDelay", 0.7f);
		}
	}

	void KillTriggerPanelOnDelay ()
	{
		killTriggerMain.KillTriggerPanelOn();
	}

	/// <summary>
	/// A living enemy that touches her strikes (dead ones turn their colliders into triggers).
	/// </summary>
	void OnCollisionEnter2D (Collision2D col)
	{
		if (col.gameObject.tag == "Enemy" && available)
		{
			col.gameObject.SendMessage("GiveDamage", SendMessageOptions.DontRequireReceiver);
			Hurt();
		}
	}

	/// <summary>
	/// A door's rays knock her back and hurt her.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col)
	{
		DoorRay doorRay = col.GetComponent<DoorRay>();
		if (doorRay != null && available)
		{
			doorRay.StartCoroutine(doorRay.GiveDamage(gameObject));
			Hurt();
		}
	}
}
