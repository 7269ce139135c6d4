using UnityEngine;

/// <summary>
/// A cable with hit points; dead once they run out.
/// </summary>
public class Cable : MonoBehaviour
{
	public int HP;
	[HideInInspector]
	public bool dead;
}
