using UnityEngine;
using System.Collections;

/// <summary>
/// Countdown started once the helper is in the scene; the flags report how it ended. If the player
/// reaches the finish first the countdown stops; if it runs out, the helper finishes the level.
/// </summary>
public class HelperCountdown : MonoBehaviour
{
	[SerializeField]
	private int seconds = 10;
	[SerializeField]
	private SpriteRenderer display;
	[SerializeField]
	private Sprite[] Numbers;
	[SerializeField]
	private float helpDelay = 2f;
	[SerializeField]
	private Level110Finish Level110Finish;

	[HideInInspector]
	public bool finishCountdown;
	[HideInInspector]
	public bool finishAfterHelp;
	[HideInInspector]
	public bool stopCountdown;

	private bool counting;

	public void StartCountdown ()
	{
		if (!counting && !stopCountdown && !finishCountdown)
			StartCoroutine (Countdown ());
	}

	/// <summary>
	/// Shows seconds..0 once a second, with a tick; a finish used meanwhile stops it for good.
	/// </summary>
	IEnumerator Countdown ()
	{
		counting = true;
		for (int n = seconds; n > 0; n--)
		{
			Show (n);
			yield return new WaitForSeconds (1f);
			if (Level110Finish.oneTime)
			{
				stopCountdown = true;
				counting = false;
				yield break;
			}
		}
		Show (0);
		finishCountdown = true;
		counting = false;
		yield return new WaitForSeconds (helpDelay);
		if (!Level110Finish.oneTime)
		{
			Level110Finish.Use ();
			finishAfterHelp = true;
		}
		else
			stopCountdown = true;
	}

	void Show (int n)
	{
		display.sprite = Numbers[n];
		audio.Play ();
	}
}
