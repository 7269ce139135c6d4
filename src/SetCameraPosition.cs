/*
 * Swaps the camera bounds to newMax and newMin while the active player is within workDistance, and
 * restores the bounds read at start once the player is farther away. The new bounds are narrowed
 * by the camera aspect at start.
 */
using UnityEngine;

public class SetCameraPosition : MonoBehaviour
{
    private float distance;
    public float workDistance;
    [SerializeField]
    private Vector2 newMax;
    [SerializeField]
    private Vector2 newMin;
    private Vector2 origMax;
    private Vector2 origMin;
    private bool oneTime;
    private Transform myTransform;
    private Panel panel;
    private Transform activePlayerTransform;
    private CameraFollow cameraFollow;

    private void Start()
    {
        myTransform = transform;
        panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
		origMax = cameraFollow.max;
		origMin = cameraFollow.min;
        Camera cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        // With aspect 1.5 the x limits each move inward by (1.5 - 1) × 5.4 = 2.7; with aspect 1
        // they are unchanged.
        newMax = new Vector2(newMax.x - (cam.aspect - 1f) * 5.4f, newMax.y);
        newMin = new Vector2(newMin.x + (cam.aspect - 1f) * 5.4f, newMin.y);
    }

    private void Update()
    {
        CameraPosition();
    }

    private void CameraPosition()
    {
        activePlayerTransform = panel.activePlayerTransform;
        distance = Vector3.Distance(activePlayerTransform.position, myTransform.position);
        if (distance < workDistance && !oneTime)
        {
            oneTime = true;
            cameraFollow.max = newMax;
            cameraFollow.min = newMin;
        }
        else
        {
            // A distance of exactly workDistance matches neither branch, so the current bounds
            // stay.
            if (distance > workDistance && oneTime)
            {
                oneTime = false;
                cameraFollow.max = origMax;
                cameraFollow.min = origMin;
            }
        }
        // While inside, the new bounds are put back if anything else has changed CameraFollow's
        // limits.
        if (distance < workDistance && oneTime && cameraFollow.max != newMax || distance < workDistance && oneTime && cameraFollow.min != newMin)
        {
            cameraFollow.max = newMax;
            cameraFollow.min = newMin;
        }
    }
}
