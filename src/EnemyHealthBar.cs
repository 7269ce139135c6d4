using UnityEngine;

/// <summary>
/// Health bar shown over an enemy (Blind, Pilot or Tower above it): the bar's width is the enemy's
/// share of its full hit points, and the bar hides once they are gone. Flip mirrors it back when
/// the enemy turns, so it keeps reading left to right.
/// </summary>
public class EnemyHealthBar : MonoBehaviour
{
	[SerializeField]
	private Transform bar;

	private Blind Blind;
	private Pilot Pilot;
	private Tower Tower;
	private int HP;
	private int maxHP;

	void Start ()
	{
		Blind = GetComponentInParent<Blind>();
		Pilot = GetComponentInParent<Pilot>();
		Tower = GetComponentInParent<Tower>();
	}

	void Update ()
	{
		if (Blind != null)
		{
			HP = Blind.HP;
			// A pooled enemy gets its full hit points anew on each activation.
			maxHP = Blind.startHP;
		}
		else if (Pilot != null)
		{
			HP = Pilot.HP;
		}
		else if (Tower != null)
		{
			HP = Tower.HP;
		}
		if (HP > maxHP)
		{
			maxHP = HP;
		}

		bar.gameObject.SetActive(HP > 0);
		if (maxHP > 0)
		{
			bar.localScale = new Vector3((float)Mathf.Max(HP, 0) / maxHP, bar.localScale.y, bar.localScale.z);
		}
	}

	public void Flip ()
	{
		Vector3 localScale = transform.localScale;
		localScale.x *= -1f;
		transform.localScale = localScale;
	}
}
