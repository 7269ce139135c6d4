using UnityEngine;

/// <summary>
/// The Bomb action on player1: lays a bomb while bombs are left and dropping is allowed, one at a
/// time (bombLaid until it explodes).
/// </summary>
public class BombDrop : MonoBehaviour
{
	public int bombCount;
	[HideInInspector]
	public bool allow = true;
	[HideInInspector]
	public bool bombLaid;
	[SerializeField]
	private GameObject bomb;

	private GhostButton ghostButton;

	void Start ()
	{
		ghostButton = GetComponent<GhostButton>();
	}

	void Update ()
	{
		// The girl lays it, not the ghost.
		if (allow && !bombLaid && bombCount > 0 && !ghostButton.ghost
		    && !BlockInputs.blockInputs && OperationController.playerActions.Bomb.WasPressed)
		{
			bombLaid = true;
			bombCount--;
			Instantiate(bomb, transform.position, Quaternion.identity);
		}
	}
}
