/*
 * While a horizontal lift is moving, sets the horizontal velocity of living, unparented objects
 * tagged Player or Player2 in this trigger to k times the lift direction, keeping their vertical
 * velocity.
 */
using UnityEngine;

public class LiftHorizontalCollider : MonoBehaviour
{
    [SerializeField]
    private LiftHorizontal LiftHorizontal;
    /// <summary>
    /// Clearing allowToMove turns off both the carrying and the exit push.
    /// </summary>
    [HideInInspector]
    public bool allowToMove = true;
    [SerializeField]
    private float k = 1.305f;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (allowToMove && (col.gameObject.tag == "Player" || col.gameObject.tag == "Player2"))
        {
            if (LiftHorizontal.liftMoving && col.gameObject.transform.parent == null && col.gameObject.GetComponent<PlayerHealth>().health > 0)
            {
                col.rigidbody2D.velocity = new Vector2(k * LiftHorizontal.direction, col.rigidbody2D.velocity.y);
            }
        }
    }

	/// <summary>
	/// On leaving, half the speed is given: with k 1.305, moving right, x velocity becomes 0.6525.
	/// </summary>
	private void OnTriggerExit2D(Collider2D col)
    {
        if (allowToMove && (col.gameObject.tag == "Player" || col.gameObject.tag == "Player2"))
        {
            if (LiftHorizontal.liftMoving && col.gameObject.transform.parent == null && col.gameObject.GetComponent<PlayerHealth>().health > 0)
            {
                col.rigidbody2D.velocity = new Vector2(k / 2 * LiftHorizontal.direction, col.rigidbody2D.velocity.y);
            }
        }
	}
}
