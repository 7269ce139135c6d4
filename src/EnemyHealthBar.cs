using UnityEngine;

/// <summary>
/// Health bar shown over an enemy; flipped with it.
/// </summary>
public class EnemyHealthBar : MonoBehaviour
{
	public void Flip ()
	{
	}
}
