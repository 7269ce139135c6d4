using UnityEngine;

/// <summary>
/// Enabled by StartPosition to bring player1 back from scale 0 at the start teleport.
/// </summary>
public class TeleportStart : MonoBehaviour
{
}
