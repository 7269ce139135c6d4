using UnityEngine;

/// <summary>
/// Once reached, the player is reborn here instead of restarting the level.
/// </summary>
public class Checkpoint : MonoBehaviour
{
	[HideInInspector]
	public bool checkpointActive;

	public void PreStartReborn ()
	{
	}
}
