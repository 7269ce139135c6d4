/*
 * Wheel puzzle that later becomes a lift indicator. In puzzle mode the rotation moves 1 degree per
 * frame between 0 and 360 in the current direction. Use flips the direction and appends a digit
 * chosen by the angle at the press, and each arrival at 0 or 360 appends a 0. When current ends in
 * "0120", oneTime latches and the wheel instead follows the anchor lift in 2-degree steps. Update
 * applies the angle to Front, plays audio while the angle changes, and calls Beep on each start
 * and stop.
 */
using UnityEngine;
using System.Collections;

public class Level107Helm : MonoBehaviour 
{
	[SerializeField]private Lift anchor;
	[SerializeField]private AudioClip beep;
	[SerializeField]private Sprite red;
	[SerializeField]private Sprite green;
	bool oneTime;
	Transform myTransform;
	Transform front;
	SpriteRenderer SpriteRenderer;
	Sprite off;
	/// <summary>
	/// Puzzle mode keeps this within 0 to 360; lift mode clamps it to -1754 to 0.
	/// </summary>
	int rotation = 360;
	int direction = 1;
	int rotationLastTime = 360;
	string answer = "0120";
	string current = "0";


    void Start()
    {
        myTransform = transform;
        front = myTransform.parent.transform.Find("Front").transform;
        SpriteRenderer = GetComponent<SpriteRenderer>();
        off = SpriteRenderer.sprite;
    }
    void Update()
    {
        if (!oneTime)
        {
            PuzzleMode();
        }
        if (oneTime && anchor.liftMoving)
        {
            LiftMode();
        }
        front.rotation = Quaternion.Euler(0, 0, rotation);
        if (rotationLastTime != rotation && !audio.isPlaying)
        {
            audio.Play();
            StartCoroutine(Beep());
        }
        else if (rotationLastTime == rotation && audio.isPlaying)
        {
            audio.Stop();
            StartCoroutine(Beep());
        }
        rotationLastTime = rotation;
    }
    void PuzzleMode()
    {
        // Appends a 0 only if the last character is not already 0, so resting at an end adds one 0
        // rather than one per frame.
        if (rotation == 0 && current.Substring(current.Length - 1) != "0" || rotation == 360 && current.Substring(current.Length - 1) != "0")
        {
            current = current + 0;
        }
        // Example: from "0" at 360, press, turn down to about 90 and press (appends 1), turn up to
        // about 270 and press (appends 2), then reach 0 (appends 0), giving "0120".
        if (current.Length > 3 && !oneTime && current.Substring(current.Length - 4) == answer)
        {
            oneTime = true;
        }

        if (rotation > 0 && direction < 0 || rotation < 360 && direction > 0)
        {
            rotation += 1 * direction;
        }
    }
    void LiftMode()
    {
        if (anchor.direction > 0)
        {
            rotation += 2;
        }
        else
        {
            rotation -= 2;
        }
        if (rotation > 0)
        {
            rotation = 0;
        }
        else if (rotation < -1754)
        {
            rotation = -1754;
        }
    }

    public void Use()
    {
        // At 0 the wheel jumps to 360 (the same drawn angle) without flipping direction, so it
        // starts descending again and no digit is added.
        if (rotation == 0)
        {
            rotation = 360;
        }
        else
        {
            direction *= (-1);
        }
        if (rotation > 70 && rotation < 110)
        {
            current = current + 1;
        }
        else if (rotation > 250 && rotation < 290)
        {
            current = current + 2;
        }
        else if (rotation != 0 && rotation != 360)
        {
            current = current + 9;
        }
        if (rotation != 0 && rotation != 360)
        {
            StartCoroutine(Beep());
        }
    }

    /// <summary>
    /// Does nothing once the sprite is green. Otherwise it plays the beep and, before solving,
    /// flashes red for 0.16 s; after solving it sets green, which blocks later beeps, and points
    /// the parent Stand's useObject at the anchor lift.
    /// </summary>
    IEnumerator Beep()
    {
        if (SpriteRenderer.sprite != green)
        {
            AudioSource.PlayClipAtPoint(beep, transform.position, audio.volume);
            if (!oneTime)
            {
                SpriteRenderer.sprite = red;
                yield return new WaitForSeconds(0.16f);
                SpriteRenderer.sprite = off;
            }
            else
            {
                SpriteRenderer.sprite = green;
                transform.parent.GetComponent<Stand>().useObject = anchor.gameObject;
            }
        }
	}
}
