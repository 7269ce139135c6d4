using UnityEngine;

/// <summary>
/// Sets its AudioSource's volume by the distance to the active player: maxVolume within
/// workDistance, fading to silence over echoDistance beyond it. A looping sound is started while
/// enabled; disabling silences it.
/// </summary>
public class Sound2D : MonoBehaviour
{
	public float workDistance;
	public float echoDistance;
	public float maxVolume;

	private Panel panel;
	private Transform myTransform;
	private float distance;

	void Start ()
	{
		myTransform = transform;
		panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
	}

	void Update ()
	{
		distance = Vector3.Distance(panel.activePlayerTransform.position, myTransform.position);
		if (distance <= workDistance)
		{
			audio.volume = maxVolume;
		}
		else if (distance < workDistance + echoDistance)
		{
			audio.volume = maxVolume * (1f - (distance - workDistance) / echoDistance);
		}
		else
		{
			audio.volume = 0f;
		}

		if (audio.loop && !audio.isPlaying)
		{
			audio.Play();
		}
	}

	void OnDisable ()
	{
		audio.volume = 0f;
	}
}
