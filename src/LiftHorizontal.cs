/*
 * Moves an object sideways in local x between minDistance and maxDistance at Speed, with an
 * optional Collider transform moved separately in FixedUpdate. Use starts travel away from an end,
 * or reverses partway when changeDirection is set. Reaching an end snaps the object to the limit,
 * stops it and plays a stop clip, with no automatic return. liftMoving drives the loop sound,
 * Sound2D and blue light, and is read by LiftHorizontalCollider to carry players.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiftHorizontal : MonoBehaviour
{
    [SerializeField]
    private bool moveOnStart;
    [SerializeField]
    private bool changeDirection = true;
    /// <summary>
    /// Direction used when Use reverses partway while direction is still 0, which only happens
    /// before the object has moved.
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
        // Starting the collider at the object's local position keeps the two in step, since each
        // is translated separately.
        if (Collider != null)
        {
            Collider.localPosition = myTransform.localPosition;
        }
    }

    private void Update()
    {
        // This check runs before the limit checks, so it uses the position from the end of the
        // last frame.
        if (myTransform.localPosition.x > minDistance && myTransform.localPosition.x < maxDistance && !audio.isPlaying && liftMoving)
        {
            audio.Play();
        }
        // Limits are checked before moving: with minDistance 0 and x reaching -0.02, the next
        // Update sets x to 0 and stops.
        if (minDistance > myTransform.localPosition.x)
        {
            myTransform.localPosition = new Vector3(minDistance, myTransform.localPosition.y, myTransform.localPosition.z);
            if (Collider != null)
            {
                Collider.localPosition = new Vector3(minDistance, Collider.localPosition.y, Collider.localPosition.z);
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
            if (maxDistance < myTransform.localPosition.x)
            {
                myTransform.localPosition = new Vector3(maxDistance, myTransform.localPosition.y, myTransform.localPosition.z);
                if (Collider != null)
                {
                    Collider.localPosition = new Vector3(maxDistance, Collider.localPosition.y, Collider.localPosition.z);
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
                if (liftMoving)
                {
                    myTransform.Translate(direction * Time.deltaTime * Speed, 0f, 0f);
                }
            }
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

    /// <summary>
    /// The collider moves in the physics step at the same speed and direction.
    /// </summary>
    private void FixedUpdate()
    {
        if (liftMoving && Collider != null)
        {
            Collider.Translate(direction * Time.deltaTime * Speed, 0f, 0f);
        }
    }

    /// <summary>
    /// At or left of the lower limit it goes right; at or beyond the upper limit it goes left; in
    /// between it reverses only when changeDirection is set, and otherwise does nothing. Example:
    /// moving right at x 3 within 0 to 6, Use sets direction to -1.
    /// </summary>
    public void Use()
    {
        if (minDistance > myTransform.localPosition.x || minDistance == myTransform.localPosition.x)
        {
            direction = 1;
            liftMoving = true;
        }
        else
        {
            if (maxDistance < myTransform.localPosition.x || maxDistance == myTransform.localPosition.x)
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
