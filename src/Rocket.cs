using UnityEngine;

/// <summary>
/// Projectile of the towers and guns; an enemy rocket hurts the player.
/// </summary>
public class Rocket : MonoBehaviour
{
	[HideInInspector]
	public bool enemy;
}
