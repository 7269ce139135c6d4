/*
 * Runs a meter whose white bar refills one step of f every 0.4 s until done. Presses count toward
 * a threshold, tTotal. Each time the threshold is passed, the bar shrinks one step and the
 * threshold rises by speed. Once the bar is below one step, the meter is done, triggers the linked
 * camera action if there is one, and plays a sound.
 */
using UnityEngine;

public class Level109Power : MonoBehaviour
{
	[SerializeField]
	private float speed;
	public Transform white;
	[SerializeField]
	private GameObject useObject;
	[SerializeField]
	private AudioClip arrow;
	[HideInInspector]
	public bool done;
	private int tNow;
	private double tTotal;
	private float f = 0.05263158F;
	private double blink;
	private float speedOnStart;		
	
	private void Start()
	{
		tTotal = speed;
		speedOnStart = speed;
	}
	
	private void Update()
	{
		if(!done)
			if(white.localScale.y < 1 && Time.time > blink)
			{
				blink = Time.time+0.4f;
				white.localScale = new Vector3(1f, white.localScale.y+f, 1);	
				// Each refill step also lowers the press threshold by speed, so waiting undoes
				// both the bar and the difficulty.
				tTotal = tTotal - speed;				
			}
	}
	
	public void Use() 
	{
		if(!done)
			CheckStep();
	}
	
	private void CheckStep()
	{
		// Keyboard input keeps the starting speed, and any other input type divides it by 1.2. For
		// example, a speed of 6 becomes 5.
		if(OperationController.playerActions.LastInputType.ToString() == "KeyBindingSource")
			speed = speedOnStart;
		else
			speed = speedOnStart/1.2f;
		
		if(white.localScale.y < f)
		{
			done = true;
			if(useObject.GetComponent<Level109CameraAction>() != null)
				useObject.GetComponent<Level109CameraAction>().Use();
			AudioSource.PlayClipAtPoint(arrow, transform.position);
		}
		else
			IncreaseStep();
	}
	
	private void IncreaseStep()
	{
        // A full bar resets the counters and holds off refilling for 1 s after this press.
        if(white.localScale.y >= 1)
        {
            tNow = 0;
            tTotal = speed;
            blink = Time.time+1f;
        }
            

        tNow++;
        // With a speed of 5, the first step needs 6 presses (tNow > 5). The next needs 11, because
        // tTotal becomes 10 while tNow restarts at 0.
        if(white.localScale.y > f) 
            if (tNow > tTotal)
            {            
                white.localScale = new Vector3(1f, white.localScale.y - f, 1);
                tTotal = tTotal + speed;
                tNow = 0; 
            }        
	}
}
