using UnityEngine;

/// <summary>
/// The Bomb action on player1: lays a bomb while bombs are left and dropping is allowed.
/// </summary>
public class BombDrop : MonoBehaviour
{
	public int bombCount;
	[HideInInspector]
	public bool allow;
	[HideInInspector]
	public bool bombLaid;
}
