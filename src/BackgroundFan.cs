using UnityEngine;

/// <summary>
/// Spins its transform about z by speed degrees a frame.
/// </summary>
public class BackgroundFan : MonoBehaviour
{
	public float speed;

	void Update ()
	{
		transform.Rotate (0f, 0f, speed);
	}
}
