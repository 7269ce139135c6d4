using UnityEngine;

/// <summary>
/// The end of a level, on Panel.finish.
/// </summary>
public class Finish : MonoBehaviour
{
	[HideInInspector]
	public bool oneTime;

	public void FinishLevel (float delay)
	{
	}
}
