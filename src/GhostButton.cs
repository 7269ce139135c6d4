using UnityEngine;

/// <summary>
/// The Ghost action on player1: switches between the girl and the ghost (player2).
/// </summary>
public class GhostButton : MonoBehaviour
{
	[HideInInspector]
	public bool ghost;
	[HideInInspector]
	public bool ghostExplosionAllow;

	public void PreTransform ()
	{
	}

	public void UseGhostButton ()
	{
	}
}
