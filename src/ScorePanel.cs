using UnityEngine;

/// <summary>
/// Kill count of the level, on the object tagged "Panel".
/// </summary>
public class ScorePanel : MonoBehaviour
{
	[HideInInspector]
	public int scoreKills;
}
