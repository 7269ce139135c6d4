/*
 * Moves a platform up and down between minDistance and maxDistance, reversing at each limit, with
 * a separate Collider moved in FixedUpdate. At each limit the collider is snapped to the
 * platform's position so the two stay aligned.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour
{
    [SerializeField]
    private float Speed;
    /// <summary>
    /// Starts at 0, so a platform placed strictly between the limits does not move.
    /// </summary>
    private float currentSpeed;
    [SerializeField]
    private float maxDistance;
    [SerializeField]
    private float minDistance;
    [SerializeField]
    private Transform Collider;
    private Transform myTransform;

    private void Start()
    {
        myTransform = transform;
        Collider.localPosition = myTransform.localPosition;
    }

    private void Update()
    {
        if (myTransform.localPosition.y <= minDistance)
        {
            currentSpeed = Speed;
            Collider.localPosition = myTransform.localPosition;
        }
        else
        {
            if (myTransform.localPosition.y >= maxDistance)
            {
                currentSpeed = -Speed;
                Collider.localPosition = myTransform.localPosition;
            }
        }
        myTransform.Translate(0f, Time.deltaTime * currentSpeed, 0f);
    }

    private void FixedUpdate()
    {
        Collider.Translate(0f, Time.deltaTime * currentSpeed, 0f);
    }
}
