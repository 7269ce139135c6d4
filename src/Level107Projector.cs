/*
 * Shows the hologram while opened is true and hides it otherwise, calling SetActive only when the
 * state differs.
 */
using UnityEngine;

public class Level107Projector : MonoBehaviour 
{
	[SerializeField]private GameObject hologram;
	public bool opened;

	void Update () 
	{
		if (opened && !hologram.activeSelf)
		{
			hologram.SetActive(true);
		}
		else if (!opened && hologram.activeSelf)
		{
			hologram.SetActive(false);
		}
	}
}
