/*
 * After delay seconds, shows the child sprite and plays its audio if the object is still active.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	public float delay;					//Задержка перед выводом

    void Awake() 
    {
    Invoke("ShowArrow", delay);
    }
    
    void ShowArrow ()
    {
    	if(gameObject.activeSelf)
    	{
    	GetComponentInChildren<SpriteRenderer>().enabled = true;
    	
    	audio.Play();
    	}	
    }
}
