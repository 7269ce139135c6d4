/*
 * Moves an object up and down in local y between minDistance and maxDistance at Speed, with an
 * optional Collider transform moved separately in FixedUpdate. Use starts travel away from an end,
 * or reverses partway when changeDirection is set. Reaching an end snaps the object to the limit,
 * stops it and plays a stop clip; goBackDown sends it straight back down from the top. Update also
 * drives the loop sound, Sound2D and the blue light from liftMoving, which other scripts read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lift : MonoBehaviour
{
    [SerializeField]
    private bool moveOnStart;
    [SerializeField]
    private bool goBackDown;
    [SerializeField]
    private bool changeDirection = true;
    /// <summary>
    /// Direction used when Use reverses partway while direction is still 0, which only happens
    /// before the lift has moved.
    /// </summary>
    [SerializeField]
    private float startDirection;
    [SerializeField]
    private Transform Collider;
    public float Speed;
    public float maxDistance;
    public float minDistance;
    [SerializeField]
    private SpriteRenderer blueLight;
    [SerializeField]
    private AudioClip liftStop;
    [HideInInspector]
    public float direction;
    [HideInInspector]
    public bool liftMoving;
    private Transform myTransform;
    private Sound2D Sound2D;

    private void Start()
    {
        myTransform = transform;
        Sound2D = GetComponent<Sound2D>();
        if (moveOnStart)
        {
            Use();
        }
        // Starting the collider at the lift's local position keeps the two in step, since each is
        // translated separately.
        if (Collider != null)
        {
            Collider.localPosition = myTransform.localPosition;
        }
    }

    private void Update()
    {
        // Limits are checked before moving, so the lift stops on the frame after it passes a limit
        // and is snapped back: with maxDistance 5 and y reaching 5.03, the next Update sets y to 5
        // and stops.
        if (minDistance > myTransform.localPosition.y)
        {
            myTransform.localPosition = new Vector3(myTransform.localPosition.x, minDistance, myTransform.localPosition.z);
            if (Collider != null)
            {
                Collider.localPosition = new Vector3(Collider.localPosition.x, minDistance, Collider.localPosition.z);
            }
            direction = 0;
            liftMoving = false;
            audio.Stop();
            if (liftStop != null)
            {
                AudioSource.PlayClipAtPoint(liftStop, myTransform.position, audio.volume);
            }
        }
        else
        {
            if (maxDistance < myTransform.localPosition.y)
            {
                myTransform.localPosition = new Vector3(myTransform.localPosition.x, maxDistance, myTransform.localPosition.z);
                if (Collider != null)
                {
                    Collider.localPosition = new Vector3(Collider.localPosition.x, maxDistance, Collider.localPosition.z);
                }
                direction = 0;
                liftMoving = false;
                audio.Stop();
                if (liftStop != null)
                {
                    AudioSource.PlayClipAtPoint(liftStop, myTransform.position, audio.volume);
                }
                // Downward travel restarts at once after the stop sound; the lower limit then
                // stops it without reversing.
                if (goBackDown)
                {
                    direction = -1;
                    liftMoving = true;
                }
            }
            else
            {
                if (liftMoving)
                {
                    myTransform.Translate(0f, direction * Time.deltaTime * Speed, 0f);
                }
            }
        }
        // Strict bounds keep the loop from starting at a snapped end; it starts the frame after
        // the lift moves off.
        if (myTransform.localPosition.y > minDistance && myTransform.localPosition.y < maxDistance && !audio.isPlaying && liftMoving)
        {
            audio.Play();
        }
        if (Sound2D != null)
        {
            Sounds();
        }
        if (blueLight != null)
        {
            BlueLight();
        }
    }

    /// <summary>
    /// Turns Sound2D on while moving and off, along with the loop sound, when stopped, acting only
    /// when the state changes.
    /// </summary>
    private void Sounds()
    {
        if (liftMoving && !Sound2D.enabled)
        {
            Sound2D.enabled = true;
        }
        else
        {
            if (!liftMoving && Sound2D.enabled)
            {
                Sound2D.enabled = false;
                audio.Stop();
            }
        }
    }
    private void BlueLight()
    {
        if (liftMoving && !blueLight.enabled)
        {
            blueLight.enabled = true;
        }
        else
        {
            if (!liftMoving && blueLight.enabled)
            {
                blueLight.enabled = false;
            }
        }
    }

    private void FixedUpdate()
    {
        if (liftMoving && Collider != null)
        {
            Collider.Translate(0f, direction * Time.deltaTime * Speed, 0f);
        }
    }

    /// <summary>
    /// At or below the lower limit it goes up; at or above the upper limit it goes down; in between
    /// it reverses only when changeDirection is set, and otherwise does nothing. Example: moving up
    /// at y 2 within 0 to 5, Use sets direction to -1.
    /// </summary>
    public void Use()
    {
        if (minDistance > myTransform.localPosition.y || minDistance == myTransform.localPosition.y)
        {
            direction = 1;
            liftMoving = true;
        }
        else
        {
            if (maxDistance < myTransform.localPosition.y || maxDistance == myTransform.localPosition.y)
            {
                direction = -1;
                liftMoving = true;
            }
            else
            {
                if (changeDirection)
                {
                direction = -direction;
                liftMoving = true;
                	if (direction == 0)
                	{
                    	direction = startDirection;
                	}
               	}
            }
        }
    }
}
