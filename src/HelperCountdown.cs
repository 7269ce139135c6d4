using UnityEngine;

/// <summary>
/// Countdown started once the helper is in the scene; the flags report how it ended.
/// </summary>
public class HelperCountdown : MonoBehaviour
{
	[HideInInspector]
	public bool finishCountdown;
	[HideInInspector]
	public bool finishAfterHelp;
	[HideInInspector]
	public bool stopCountdown;

	public void StartCountdown ()
	{
	}
}
