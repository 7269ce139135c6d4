/*
 * Blinks an indicator between two sprites every 0.6 seconds, and forwards Use to the Lift found
 * among its children, calling it once after openDelay when openOnStart is set.
 */
using UnityEngine;

public class Hatch0 : MonoBehaviour
{
    public bool openOnStart;
    [SerializeField]
    private float openDelay;
    [SerializeField]
    private SpriteRenderer indicator;
    [SerializeField]
    private Sprite[] Indicators;
    [HideInInspector]
    public Lift Lift;
    private double blink;
    private bool onoff;

    private void Start()
    {
        Lift = GetComponentInChildren<Lift>();
    }

    private void Update()
    {
        if (openOnStart)
        {
            // Clearing the flag first means the delayed Use is scheduled only once, even though
            // Update runs every frame.
            openOnStart = false;
            Invoke("Use", openDelay);
        }
        if (Time.time > blink)
        {
            blink = Time.time + 0.6f;
            // Indicators needs at least two sprites; any sprite other than the first switches back
            // to the first.
            if (indicator.sprite == Indicators[0])
            {
                indicator.sprite = Indicators[1];
            }
            else
            {
                indicator.sprite = Indicators[0];
            }
        }
    }

    public void Use()
    {
        Lift.Use();
    }
}
