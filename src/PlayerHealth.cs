using UnityEngine;
using System.Collections;

/// <summary>
/// Health of the girl (player1); 0 is dead. The HUD shows one sprite per value.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public int health;
	[HideInInspector]
	public bool available;

	public IEnumerator ChangeHead (int head, bool reset)
	{
		yield break;
	}
}
