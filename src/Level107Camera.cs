/*
 * Each frame, picks a camera bounds rectangle from the active player's position and the lift's
 * moving state, then writes it to CameraFollow's min and max. The branches are tested in order and
 * the first match wins: the lift area while the lift moves, then the far-left upper area, the far
 * right, the upper floor, and the lower floor.
 */
using UnityEngine;

public class Level107Camera : MonoBehaviour 
{
	[SerializeField]private Lift Lift;
	float newMaxX;
	float newMaxY;
	float newMinX;
	float newMinY;
	Panel panel;
	Transform activePlayerTransform;
	CameraFollow cameraFollow;
	Camera Camera;

    void Start()
    {
        panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
        Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }
    void Update()
    {
        CameraPosition();
        SetPosition();
    }
    /// <summary>
    /// Order matters: a player at x 25, y -5 gets the lift bounds while the lift moves; otherwise
    /// they fall through to the upper-floor else branch.
    /// </summary>
    void CameraPosition()
    {
        activePlayerTransform = panel.activePlayerTransform;
        if (Lift.liftMoving && activePlayerTransform.position.x < 29f && activePlayerTransform.position.x > 21)
        {
            newMaxX = 67.6f;
            newMaxY = .4f;
            newMinX = -11f;
            newMinY = -19.4f;
        }
        else if (activePlayerTransform.position.x < -20f && activePlayerTransform.position.y > -17f)
        {
            newMaxX = 35.2f;
            newMaxY = -.4454933f;
            newMinX = -4.6f;
            newMinY = -.4454933f;
        }
        else if (activePlayerTransform.position.x > 46f)
        {
            newMaxX = 67.6f;
            newMaxY = -8.8f;
            newMinX = -11f;
            newMinY = -19.4f;
        }
        else if (activePlayerTransform.position.y > -10f)
        {
            if (activePlayerTransform.position.x < -9f)
            {
                newMaxX = 35.2f;
                newMaxY = -.4454933f;
                newMinX = -4.6f;
                newMinY = -.4454933f;
            }
            else
            {
                newMaxX = 35.2f;
                newMaxY = 0.4f;
                newMinX = -4.6f;
                newMinY = -3.2f;
            }
        }
        else if (activePlayerTransform.position.x < 30f)
        {
            newMaxX = 67.6f;
            newMaxY = -16.9f;
            newMinX = -9.2f;
            newMinY = -19.4f;
        }
        else
        {
            newMaxX = 67.6f;
            newMaxY = -15f;
            newMinX = -9.2f;
            newMinY = -19.4f;
        }
    }
    /// <summary>
    /// Each horizontal bound is pulled in by (aspect - 1) * 5.4. At aspect 16/9 (about 1.78) that
    /// is about 4.2, so 35.2 becomes about 31.0 and -4.6 becomes about -0.4.
    /// </summary>
    void SetPosition()
    {
        cameraFollow.max = new Vector2(newMaxX - (Camera.aspect - 1) * 5.4f, newMaxY);
        cameraFollow.min = new Vector2(newMinX + (Camera.aspect - 1) * 5.4f, newMinY);
    }
}
