/*
 * Blends CameraFollow.height between the height it had at Awake and a requested height. tParam
 * climbs from its current value to 1 at speed per second in Update, and the inside flag picks the
 * direction of the blend.
 */
using UnityEngine;

public class CameraSmoothController : MonoBehaviour
{
	private float origHeight;
	private float newHeight = 0.1f;
	private float speed = 1;
	private bool inside;
		
	private float tParam = 1f;
	private CameraFollow cameraFollow;
	
	private void Awake () 
	{
	cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
	origHeight = cameraFollow.height;
	}

	public void InStart (float nH, float yPos) 
	{
	// tParam is set to 1 below, so Update applies no animation and the height and camera y change
	// at once; speed is left as it was.
	cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
			
    newHeight = nH;
    
    cameraFollow.height = newHeight;
    
    tParam = 1f;
    
    inside = true;
    
    cameraFollow.transform.position = new Vector3(cameraFollow.transform.position.x, yPos, cameraFollow.transform.position.z);
	}
	
	public void In (float nH, float s) 
	{
    newHeight = nH;
    
    speed = s;
  
    // Flipping tParam resumes from the current point: leaving at tParam 0.3 sets it to 0.7, and
    // Lerp from newHeight to origHeight at 0.7 is the same height, so the blend reverses without a
    // jump.
    tParam = 1f - tParam;
    
    inside = true;
	}
	
	public void Out ()
	{
	tParam = 1f - tParam;
	
	inside = false;
	}
	
	
	private void Update () 
	{
    if(tParam < 1)
    {
    tParam += Time.deltaTime * speed;
    }
    
    if (inside && cameraFollow.height != newHeight)
    {
    // origHeight is captured once in Awake, so every zoom blends back to the camera's first
    // height.
    cameraFollow.height = Mathf.Lerp (origHeight, newHeight, tParam);
    }
    
    else if (!inside && cameraFollow.height != origHeight)
    {
    cameraFollow.height = Mathf.Lerp (newHeight, origHeight, tParam);
    }
	}
}
