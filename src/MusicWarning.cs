/*
 * Plays its audio the first time a Player-tagged object enters the trigger, then destroys its own
 * object once the clip ends.
 */
using UnityEngine;

public class MusicWarning : MonoBehaviour
{
    private bool oneTime;
    private bool used;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !oneTime)
        {
            oneTime = true;
            used = true;
            audio.Play();
        }
    }

    private void Update()
    {
        if (used && !audio.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
