using UnityEngine;

/// <summary>
/// A bomb laid by the player (layer 8, tag "Bomb").
/// </summary>
public class Bomb : MonoBehaviour
{
	public void Explode ()
	{
	}
}
