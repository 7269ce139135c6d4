/*
 * Toggles blinkingObject on and off from Update on a fixed timer.
 */
using UnityEngine;

public class BlinkingObject : MonoBehaviour 
{
	[SerializeField]
	private GameObject blinkingObject;
	
	private bool startBlink;
	
	private double blink;
	
		void Update ()
		{
		Blink ();
		}
		
		void Blink ()
		{					
            if (startBlink && Time.time > blink || !startBlink && Time.time > blink)
            {
 			// The next toggle is scheduled 0.25 seconds after this one, so a full on-off cycle
 			// takes half a second.
 			blink = Time.time + 0.25;                     

            // Change state:
            if (blinkingObject.activeSelf)
            {
            blinkingObject.SetActive(false);
            }
            else
            {
            blinkingObject.SetActive(true);
            }
            }
		}
}
