/*
 * A bounce pad that reacts when a living player enters its trigger: the first player, or any
 * player when ghostAllowed is set. It plays its animation and a boom whose volume follows the
 * player's falling speed, clamped to 0.2 to 1. A 0.6 second timer gates each bounce, and oneTime
 * blocks re-entry until a living player leaves.
 */
using UnityEngine;

public class JumpOn : MonoBehaviour
{
    [SerializeField]
    private AudioClip boom;
    [SerializeField]
    private bool volumeControl = true;
    [SerializeField]
    private bool ghostAllowed;
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Level106DrumLight Level106DrumLight;
    private float t;
    private bool oneTime;
    private GameObject player1;
    /// <summary>
    /// Volume for the next boom; it stays at its last value when volumeControl is off.
    /// </summary>
    private float v = 1f;

    private void Start()
    {
        player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!oneTime && col.gameObject.tag == "Player")
        {
            if (col.gameObject == player1 || ghostAllowed && col.gameObject != player1)
            {
                if (col.gameObject.GetComponent<PlayerHealth>().health > 0)
                {
                    Enter(col.gameObject.rigidbody2D);
                }
            }
        }
    }

    private void Enter(Rigidbody2D rb)
    {
        oneTime = true;
        if (volumeControl)
        {
            // Falling speed becomes volume: velocity.y of -3 gives v 3, later clamped to 1; an
            // upward entry gives a negative v, clamped to 0.2.
            v = -rb.velocity.y;
        }
        // Move runs 0.04 seconds later, so the sound and animation follow the contact slightly.
        Invoke("Move", 0.04f);
        if (Level106DrumLight != null)
        {
            Level106DrumLight.Use();
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && oneTime && col.gameObject.GetComponent<PlayerHealth>().health > 0)
        {
            oneTime = false;
        }
    }

    private void Update()
    {
        t += Time.deltaTime;
    }

    /// <summary>
    /// Use plays with the last stored volume and still respects the 0.6 second timer.
    /// </summary>
    public void Use()
    {
        Move();
    }

    private void Move()
    {
        if (t > 0.6f)
        {
            anim.SetTrigger("Use");
            if (v < 0.2f)
            {
                v = 0.2f;
            }
            else
            {
                if (v > 1f)
                {
                    v = 1f;
                }
            }
            AudioSource.PlayClipAtPoint(boom, transform.position, v);
            t = 0;
        }
    }
}
