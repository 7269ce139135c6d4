using UnityEngine;

/// <summary>
/// Sets its AudioSource's volume by the distance to the active player.
/// </summary>
public class Sound2D : MonoBehaviour
{
	public float workDistance;
	public float echoDistance;
	public float maxVolume;
}
