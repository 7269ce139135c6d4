/*
 * Plays the hatch's "Use" animation and sound on request, switching on the listed objects after a
 * delay on the first use since the last Reborn, which resets it.
 */
using UnityEngine;

public class Hatch : MonoBehaviour 
{

	[SerializeField]
	private GameObject[]	onObjects;
	[SerializeField]
	private float			objectsDelay;
	public bool				openOnStart;
	[SerializeField]
	private float			openDelay;

	[HideInInspector]
	public bool oneTime;

	private Animator		anim;
	
    private void Start()
    {
		anim = GetComponent<Animator>();
    }
	
    private void Update()
    {
		// Handled in Update so it fires once, after Start has fetched the Animator.
		if (openOnStart)
		{
			openOnStart = false;
			anim.SetTrigger("Use");
			Invoke("Use", openDelay);
		}
    }

	public void Reborn()
	{		
		if (oneTime) 
		{
			anim.SetTrigger("Reborn");
			oneTime = false;
		}
	}
	
	public void Use()
	{
		// Calls made while the sound still plays are ignored.
		if (!audio.isPlaying) 
		{
		
			if (!oneTime) 
			{
				oneTime = true;
				Invoke("Objects", objectsDelay);
			}
			
			if (oneTime) 
			{
				anim.SetTrigger("Use");
				audio.Play();
			}
			
		}
	}
	
	void Objects()
	{
		for (int i = 0; i < onObjects.Length; i++) 
		{
			onObjects[i].SetActive(true);
		}
	}

}
