/*
 * Pushes living player objects upward while they stay in this trigger, with a stronger force on
 * the first player than on the second, then clamps their vertical speed. Both player references
 * come at start from the Panel component on the object tagged Panel.
 */
using UnityEngine;

public class FountainCollider : MonoBehaviour
{
    private GameObject player1;
    private GameObject player2;
    /// <summary>
    /// Force1 goes to the first player and Force2 to the second; any other object tagged Player
    /// gets no push but is still clamped.
    /// </summary>
    private Vector2 Force1 = new Vector2(0f, 100f);
    private Vector2 Force2 = new Vector2(0f, 36f);

    private void Start()
    {
        player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1;
        player2 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player2;
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.GetComponent<PlayerHealth>().health > 0)
        {
            if (col.gameObject == player1)
			{
				col.gameObject.rigidbody2D.AddForce(Force1);
			}
			else
			{
				if (col.gameObject == player2)
				{
					col.gameObject.rigidbody2D.AddForce(Force2);
				}
			}
			// Clamping keeps vertical speed between -8 and 10, however much force has built up
			// over the stay.
			if (col.gameObject.rigidbody2D.velocity.y > 10f)
			{
				col.gameObject.rigidbody2D.velocity = new Vector2(col.gameObject.rigidbody2D.velocity.x, 10f);
			}
			if (col.gameObject.rigidbody2D.velocity.y < -8f)
			{
				col.gameObject.rigidbody2D.velocity = new Vector2(col.gameObject.rigidbody2D.velocity.x, -8f);
			}
        }
    }
}
