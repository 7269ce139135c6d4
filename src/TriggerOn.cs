/*
 * The first entry by a Player with health above zero activates every listed object still present,
 * optionally enables the main camera's CameraFollow, then destroys this trigger; oneTime stops
 * repeats before that Destroy takes effect.
 */
using UnityEngine;

public class TriggerOn : MonoBehaviour
{
	[SerializeField]
	private bool cameraFollowOn;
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
			if (cameraFollowOn)
			{
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().enabled = true;
			}
			for (int i = 0; i < Objects.Length; i ++)
			{
				if (Objects[i] != null)
				{
					Objects[i].SetActive(true);
				}	
			}
			Destroy(this.gameObject);
		}
	}
}
