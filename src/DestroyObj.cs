using UnityEngine;

public class DestroyObj : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	public float timer = 0.5f; 
	
	// Update is called once per frame
	void Update () 
	{
		// Destroys the object after timer seconds; the default is 0.5.
		timer -= Time.deltaTime;
		
		if (timer <= 0)
		{
		Destroy(gameObject);	
		}
	}
}
