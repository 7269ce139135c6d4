using UnityEngine;

/// <summary>
/// The helper; inScene is set when it is brought into the scene.
/// </summary>
public class Helper : MonoBehaviour
{
	[HideInInspector]
	public bool inScene;
}
