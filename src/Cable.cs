using UnityEngine;

/// <summary>
/// A cable in level 104 that the enemies go for: each live enemy that reaches it strikes it for one
/// hit point; once they run out the cable is dead and gone.
/// </summary>
public class Cable : MonoBehaviour
{
	public int HP;
	[HideInInspector]
	public bool dead;

	void OnTriggerEnter2D (Collider2D col)
	{
		if (dead || col.gameObject.tag != "Enemy")
		{
			return;
		}
		Blind blind = col.GetComponentInParent<Blind>();
		if (blind != null && !blind.dead)
		{
			blind.GiveDamage();
			HP -= 1;
			if (HP <= 0)
			{
				dead = true;
				gameObject.SetActive(false);
			}
		}
	}
}
