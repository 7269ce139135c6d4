/*
 * Scrolls the material texture sideways by speed per frame, not per second, resetting the x offset
 * to 0 once it exceeds 1.
 */
using UnityEngine;

public class LiftLine : MonoBehaviour
{
    [SerializeField]
    private float speed = 0.0014f;

    private void Update()
    {
        renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x + speed, renderer.material.mainTextureOffset.y);
        if (renderer.material.mainTextureOffset.x > 1)
        {
            renderer.material.mainTextureOffset = new Vector2(0, renderer.material.mainTextureOffset.y);
        }
    }
}
