/*
 * The first entry by a Player with health above zero destroys every listed object still present,
 * then this trigger; oneTime blocks repeats before Destroy completes at frame end.
 */
using UnityEngine;

public class TriggerOff : MonoBehaviour
{
	[SerializeField]
	private GameObject[] Objects;

	bool oneTime;

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player"
		    && !oneTime
		    && col.gameObject.GetComponent<PlayerHealth>().health > 0)
		{
			oneTime = true;
			for (int i = 0; i < Objects.Length; i ++)
			{
				if (Objects[i] != null)
				{
					Destroy(Objects[i]);
				}	
			}
			Destroy(gameObject);
		}
	}
}
