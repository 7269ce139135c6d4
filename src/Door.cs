/*
 * Drives a door's ray barrier. While onDuty, Update sets doorRay.opened when player1 comes within
 * workDistance and clears it when they move away, and Sounds keeps Sound2D enabled only while
 * opened is set. Use and UseNoSound toggle onDuty, swap the front sprite and clear the ray when
 * switching off. An alwaysClosed door ignores the player and keeps its ray set while on duty.
 */
using UnityEngine;

public class Door : MonoBehaviour 
{
	[HideInInspector]
	public bool onDuty = true;		//Включенность
	
	[SerializeField]
	private bool alwaysClosed;
	[SerializeField]
	private SpriteRenderer front;
	[SerializeField]
	private Sprite[] sprites;
	[SerializeField]
	private float workDistance = 3.5f;
	
	[SerializeField]
	private bool openOnStart;
	
	[SerializeField]
	private AudioClip doorBeep;
	
	private bool oneTime;
	
	[HideInInspector]
	public DoorRay doorRay;	
	
	private Panel panel;

	private Transform myTransform;
	
	private Transform player1Transform;	//Местоположение главного миньона

	private float distance;
	private Sound2D Sound2D;

	private void Start() 
	{
    myTransform = transform;			
	panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
	player1Transform = panel.player1.transform;	
	doorRay = transform.Find ("Rays").gameObject.GetComponent<DoorRay>();
	Sound2D = GetComponent<Sound2D>();

   	if (alwaysClosed)
	{
	doorRay.opened = true;	
	}	

	// onDuty starts true, so openOnStart switches the door off silently at Start.
	if (openOnStart)
	{
	UseNoSound();	
	}
	}
	
	private void Update() 
	{
	if (!alwaysClosed)
	{
	distance = Vector3.Distance(player1Transform.position, myTransform.position);

    if(onDuty && distance < workDistance && !oneTime)
	{
    oneTime = true;
    doorRay.opened = true;
	}
	
    if(onDuty && distance > workDistance && oneTime)
	{
    oneTime = false;
    doorRay.opened = false;
	}
	}

	Sounds();
	}

	private void Sounds ()
	{
	if (doorRay.opened && !Sound2D.enabled)
	{
	Sound2D.enabled = true;	
	}
	else if (!doorRay.opened && Sound2D.enabled)
	{
	Sound2D.enabled = false;	
	audio.Stop();
	}
	}

	public void Use ()
	{
    if (onDuty)
    {
    onDuty = false;
    
    // sprites needs at least two entries: index 0 is shown when switched off, index 1 when
    // switched on.
    front.sprite = sprites[0];

    // Clearing oneTime lets the proximity check start fresh once the door is switched back on.
    oneTime = false;
    doorRay.opened = false;
	}
	else
	{
    onDuty = true;

    front.sprite = sprites[1];
    
    if (alwaysClosed)
	{
	doorRay.opened = true;	
	}	
	}
	
  	AudioSource.PlayClipAtPoint(doorBeep, myTransform.position);                                                            
	}
	

	public void UseNoSound ()
	{
    if (onDuty)
    {
    onDuty = false;
    
    front.sprite = sprites[0];

    oneTime = false;
    doorRay.opened = false;
	}
	else
	{
    onDuty = true;

    front.sprite = sprites[1];
    
    if (alwaysClosed)
	{
	doorRay.opened = true;	
	}	
	}
	}	
}
