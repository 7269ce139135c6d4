/*
 * Reshapes the main camera's CameraFollow limits every frame, based on where the active player is
 * in the level. CameraPosition picks raw bounds by horizontal zone, SetPosition writes them in
 * after shrinking the horizontal range for wide screens, and GoingOutMode then overrides them for
 * the vertical exit. Update runs these three in that order, so the exit override wins for that
 * frame.
 */
using UnityEngine;

public class Level101Camera : MonoBehaviour 
{
    [SerializeField]
    Level101Controller3 Level101Controller3;
    [SerializeField]
    Lift platform;
    Camera Camera;
    float newMaxX;
    float newMaxY;
    float newMinX;
    float newMinY;
    Panel panel;
    Transform activePlayerTransform;
    CameraFollow cameraFollow;
    Transform player1Trs;

	void Start () 
    {
        panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
        Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        player1Trs = panel.player1.transform;
	}
	void Update () 
    {
        CameraPosition();
        SetPosition();
        GoingOutMode();
	}
    void GoingOutMode()
    {
        // Either the active player is above y = 30, or the lift is moving with a positive
        // direction and player 1 stands on it within 1.3 units of x = 0. Both limits then use x =
        // 0, which pins the camera horizontally to the shaft.
        if (activePlayerTransform.position.y > 30 || (platform.liftMoving && platform.direction > 0
            && player1Trs.position.x > -1.3f && player1Trs.position.x < 1.3f && player1Trs.position.y > platform.transform.position.y))
        {
            cameraFollow.max = new Vector2(0, 37.6f);
            cameraFollow.min = new Vector2(0, -1);
        }
        if (Level101Controller3.finalStep)
        {
            cameraFollow.max = new Vector2(0, 50.5f);
        }
    }
    void CameraPosition()
    {
        // The active player is reread each frame, so switching players moves the bounds with them.
        activePlayerTransform = panel.activePlayerTransform;
        newMaxX = 115.8f;
        newMinX = -6f;
        // Example: at x = 20, maxY is 2 (between 17.5 and 35.2) and minY is -1 (below 24). Between
        // x = 53 and 62 the final else applies, giving 4 and -2.
        if (activePlayerTransform.position.x < 53)
        {
            if (activePlayerTransform.position.x < 35.2f)
            {
                if (activePlayerTransform.position.x > 17.5f)
                    newMaxY = 2;
                else
                    newMaxY = 3.6f;
            }
            else
            {
                newMaxY = 0;
            }
            if (activePlayerTransform.position.x < 24f)
                newMinY = -1;
            else
                newMinY = -2;
        }
        else if (activePlayerTransform.position.x > 62f)
        {
            if (activePlayerTransform.position.x < 94f)
            {
                newMaxY = 4.4f;
                newMinY = -0.2f;
            }
            else
            {
                newMaxY = 6.2f;
                newMinY = -1f;
            }
            if (activePlayerTransform.position.x > 106.4f)
            {
                // The right limit is pulled in to 110.7 only past x = 106.4, above y = 4, and
                // while CameraFollow has no tracking object.
                if (activePlayerTransform.position.y > 4f && cameraFollow.trackingObject == null)
                    newMaxX = 110.7f;
            }
        }
        else
        {
            newMaxY = 4;
            newMinY = -2;
        }
    }
    void SetPosition()
    {
        // The 5.4 factor is multiplied by how far the aspect ratio exceeds square. At 16:9 (aspect
        // about 1.78) it gives about 4.2, so the limits become about 111.6 and -1.8, and the
        // viewport edges stay near the raw bounds.
        cameraFollow.max = new Vector2(newMaxX - (Camera.aspect - 1f) * 5.4f, newMaxY);
        cameraFollow.min = new Vector2(newMinX + (Camera.aspect - 1f) * 5.4f, newMinY);
    }
}
