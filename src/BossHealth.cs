using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boss health panel for the boss fights (the Pilot in level 107, the Beast in level 110): opened
/// by On, closed by Off; while open its bar shows the boss's share of the hit points it had when
/// the panel opened.
/// </summary>
public class BossHealth : MonoBehaviour
{
	[HideInInspector]
	public bool opened;

	[SerializeField]
	private GameObject healthPanel;
	[SerializeField]
	private Image bar;
	[SerializeField]
	private Pilot Pilot;
	[SerializeField]
	private Beast Beast;

	private float maxHP;

	void Update ()
	{
		if (opened && maxHP > 0)
		{
			bar.fillAmount = Mathf.Clamp01(BossHP() / maxHP);
		}
	}

	private int BossHP ()
	{
		if (Pilot != null)
		{
			return Pilot.HP;
		}
		if (Beast != null)
		{
			return Beast.HP;
		}
		return 0;
	}

	public void On ()
	{
		opened = true;
		maxHP = BossHP();
		bar.fillAmount = 1f;
		healthPanel.SetActive(true);
	}

	public void Off ()
	{
		opened = false;
		healthPanel.SetActive(false);
	}
}
