/*
 * Two leaf platforms sink while a player stands in a zone over each side and spring back when that
 * zone is empty. When both sides are held at once and the Lift is idle, a light blinks for four
 * seconds and the Lift is then started. Each frame, Update recomputes leftOn and rightOn from both
 * players, moves the visual leaves and starts the sequence. FixedUpdate moves the collider leaves
 * by the same rules so physics follows the visuals.
 */
using UnityEngine;

public class Leaf : MonoBehaviour
{
    [SerializeField]
    private Transform leaveRight;
    [SerializeField]
    private Transform leaveRightTop;
    [SerializeField]
    private Transform leaveRightCollider;
    [SerializeField]
    private Transform leaveLeft;
    [SerializeField]
    private Transform leaveLeftTop;
    [SerializeField]
    private Transform leaveLeftCollider;
    private Transform myTransform;
    private Panel Panel;
    private Transform[] Player;
    [SerializeField]
    private Lift Lift;
    [SerializeField]
    private SpriteRenderer SpriteRenderer;
    /// <summary>
    /// True from the start of the blink sequence until StartMoving2 calls Lift.Use; it blocks a
    /// second sequence.
    /// </summary>
    [HideInInspector]
    public bool moving;
    private bool rightOn;
    private bool leftOn;
    /// <summary>
    /// Set while a collider leaf is sinking and cleared while it rises; LeafSound reads them.
    /// </summary>
    private bool leftOnDown;
    private bool rightOnDown;

    private void Start()
    {
        myTransform = transform;
        Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        Player = new Transform[2];
        Player[0] = Panel.player1.transform;
        Player[1] = Panel.player2.transform;
    }

    private void Update()
    {
        // Reset each frame so a side counts as pressed only while a player is in its zone now.
        leftOn = false;
        rightOn = false;
        for (int a = 0; a < Player.Length; a++)
        {
            CheckPlayer(a);
        }
        Leave();
        if (!moving && rightOn && leftOn && !Lift.liftMoving)
        {
            moving = true;
            StartMoving1();
        }
        // The last LightOn leaves the light on; once neither the sequence nor the Lift is moving,
        // it is switched off with one more sound at the Lift's volume.
        if (!moving && !Lift.liftMoving && SpriteRenderer.enabled)
        {
            SpriteRenderer.enabled = false;
            audio.volume = Lift.audio.volume;
            audio.Play();
        }
        LeafSound();
    }

    /// <summary>
    /// Schedules five flashes at half-second steps from 0 to 4 seconds and the Lift start at 5
    /// seconds; nothing cancels these if players step off.
    /// </summary>
    private void StartMoving1()
    {
        LightOn();
        Invoke("LightOff", 0.5f);
        Invoke("LightOn", 1f);
        Invoke("LightOff", 1.5f);
        Invoke("LightOn", 2f);
        Invoke("LightOff", 2.5f);
        Invoke("LightOn", 3f);
        Invoke("LightOff", 3.5f);
        Invoke("LightOn", 4f);
        Invoke("StartMoving2", 5f);
    }

    private void StartMoving2()
    {
        Lift.Use();
        moving = false;
    }

    public void LightOn()
    {
        SpriteRenderer.enabled = true;
        audio.Play();
    }

    private void LightOff()
    {
        SpriteRenderer.enabled = false;
    }

    private void FixedUpdate()
    {
        LeaveCollider();
    }

    /// <summary>
    /// A player counts for the left side when its x lies between 2.8 and 1.2 units left of the leaf
    /// centre and its y is 0.5 to 1.1 above the left leaf; the right side mirrors this. Example:
    /// with the leaf at x 10, a player at x 8 and 0.8 above leaveLeft sets leftOn. Inactive players
    /// are skipped. The y window moves with the sinking leaf.
    /// </summary>
    private void CheckPlayer(int i)
    {
        if (Player[i].gameObject.activeSelf)
		{
            if (Player[i].transform.position.x < myTransform.position.x - 1.2f)
            {
                if (Player[i].transform.position.x > myTransform.position.x - 2.8f)
                {
                    if (Player[i].transform.position.y > leaveLeft.position.y + 0.5f)
                    {
                        if (Player[i].transform.position.y < leaveLeft.position.y + 1.1f)
                        {
                            leftOn = true;
                        }
                    }
                }
            }
		}
        if (Player[i].gameObject.activeSelf)
		{
            if (Player[i].transform.position.x > myTransform.position.x + 1.2f)
            {
                if (Player[i].transform.position.x < myTransform.position.x + 2.8f)
                {
                    if (Player[i].transform.position.y > leaveRight.position.y + 0.5f)
                    {
                        if (Player[i].transform.position.y < leaveRight.position.y + 1.1f)
                        {
                            rightOn = true;
                        }
                    }
                }
            }
		}
    }

    /// <summary>
    /// Plays a side's sound while that collider leaf is above its lower limit and sinking, without
    /// restarting a clip already playing.
    /// </summary>
    private void LeafSound()
    {
        if (leaveLeftCollider.localPosition.y > 0.54f && leftOnDown && !leaveLeftCollider.audio.isPlaying)
        {
            leaveLeftCollider.audio.Play();
        }
        if (leaveRightCollider.localPosition.y > 0.54f && rightOnDown && !leaveRightCollider.audio.isPlaying)
        {
            leaveRightCollider.audio.Play();
        }
    }

    /// <summary>
    /// Moves each visual leaf at one unit per second between local y 0.54 (pressed) and 0.84
    /// (rest), tilting its top at 20 degrees per second. Each limit is checked before the step, so
    /// a leaf can pass it by up to one frame's movement.
    /// </summary>
    private void Leave()
    {
        if (leftOn)
        {
            if (leaveLeft.localPosition.y > 0.54f)
            {
                leaveLeft.Translate(0f, -1f * Time.deltaTime, 0f);
                if (leaveLeftTop.eulerAngles.y < 360)
                {
                    leaveLeftTop.Rotate(0f, 0f, 1f * Time.deltaTime * 20f);
                }
            }
        }
        if (!leftOn)
        {
            if (leaveLeft.localPosition.y < 0.84f)
            {
                leaveLeft.Translate(0f, 1f * Time.deltaTime, 0f);
                leaveLeftTop.Rotate(0f, 0f, -1f * Time.deltaTime * 20f);
            }
        }
        if (rightOn)
        {
            if (leaveRight.localPosition.y > 0.54f)
            {
                leaveRight.Translate(0f, -1f * Time.deltaTime, 0f);
                leaveRightTop.Rotate(0f, 0f, -1f * Time.deltaTime * 20f);
            }
        }
        if (!rightOn)
        {
            if (leaveRight.localPosition.y < 0.84f)
            {
                leaveRight.Translate(0f, 1f * Time.deltaTime, 0f);
                if (leaveRightTop.eulerAngles.y < 6f)
                {
                    leaveRightTop.Rotate(0f, 0f, 1f * Time.deltaTime * 20f);
                }
            }
        }
    }

    /// <summary>
    /// Same motion as Leave for the collider leaves; here Time.deltaTime gives the fixed step.
    /// </summary>
    private void LeaveCollider()
    {
        if (leftOn)
        {
            if (leaveLeftCollider.localPosition.y > 0.54f)
            {
                leftOnDown = true;
                leaveLeftCollider.Translate(0f, -1f * Time.deltaTime, 0f);
                if (leaveLeftCollider.eulerAngles.y < 360)
                {
                    leaveLeftCollider.Rotate(0f, 0f, 1f * Time.deltaTime * 20f);
                }
            }
        }
        if (!leftOn)
        {
            if (leaveLeftCollider.localPosition.y < 0.84f)
            {
                leftOnDown = false;
                leaveLeftCollider.Translate(0f, 1f * Time.deltaTime, 0f);
                leaveLeftCollider.Rotate(0f, 0f, -1f * Time.deltaTime * 20f);
            }
        }
        if (rightOn)
        {
            if (leaveRightCollider.localPosition.y > 0.54f)
            {
                rightOnDown = true;
                leaveRightCollider.Translate(0f, -1f * Time.deltaTime, 0f);
                leaveRightCollider.Rotate(0f, 0f, -1f * Time.deltaTime * 20f);
            }
        }
        if (!rightOn)
        {
            if (leaveRightCollider.localPosition.y < 0.84f)
            {
                rightOnDown = false;
                leaveRightCollider.Translate(0f, 1f * Time.deltaTime, 0f);
                if (leaveRightCollider.eulerAngles.y < 6f)
                {
                    leaveRightCollider.Rotate(0f, 0f, 1f * Time.deltaTime * 20f);
                }
            }
        }
    }
}
