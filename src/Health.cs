/*
 * A pickup that acts when the active player is within one unit and presses Use. It then sets the
 * first player's health to 5, or to 10 for a shield pickup, plays a sound, shakes the camera and
 * destroys its whole root object. If the second player is active, only a refusal sound plays. The
 * health always goes to the first player's PlayerHealth, fetched at start.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    [SerializeField]
    private bool shield;
    [SerializeField]
    private AudioClip health;
    [SerializeField]
    private AudioClip falseSound;
    [SerializeField]
    private Sprite shieldSprite;
    private float distance;
    private bool oneTime;
    private Panel panel;
    private Transform myTransform;
    private PlayerHealth playerHealth;
    private Transform activePlayerTransform;

    private void Start()
    {
        myTransform = transform;
        panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        playerHealth = panel.player1.GetComponent<PlayerHealth>();
        if (shield)
        {
            GetComponent<SpriteRenderer>().sprite = shieldSprite;
        }
    }

    private void Update()
    {
        activePlayerTransform = panel.activePlayerTransform;
        distance = Vector3.Distance(activePlayerTransform.position, myTransform.position);
        if (distance < 1 && !BlockInputs.blockInputs && !oneTime && OperationController.playerActions.Use.WasPressed)
        {
            // The second player cannot take the pickup, and oneTime stays false, so it can still
            // be used later by the first player.
            if (activePlayerTransform == panel.player2.transform)
            {
                AudioSource.PlayClipAtPoint(falseSound, transform.position);
            }
            else
            {
                // oneTime stops a second pickup in the same frame, before Destroy takes effect at
                // the end of the frame.
                oneTime = true;
                if (shield)
                {
                    playerHealth.health = 10;
                }
                else
                {
                    playerHealth.health = 5;
                }
                AudioSource.PlayClipAtPoint(health, transform.position);
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().Shake(new Vector2(0f, -0.06f), 0.2f, false);
                Destroy(transform.root.gameObject);
            }
        }
    }
}
