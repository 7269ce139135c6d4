using UnityEngine;

/// <summary>
/// Boss health panel, opened by On and closed by Off.
/// </summary>
public class BossHealth : MonoBehaviour
{
	[HideInInspector]
	public bool opened;

	public void On ()
	{
	}

	public void Off ()
	{
	}
}
