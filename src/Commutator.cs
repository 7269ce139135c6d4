/*
 * Rewires the linked Cutout to operate newUseObject instead, shows the green base sprite and plays
 * its audio.
 */
using UnityEngine;

public class Commutator : MonoBehaviour 
{
	[SerializeField]
	private Cutout Cutout;
	
	[SerializeField]
	private GameObject newUseObject;
	
	[SerializeField]
	private SpriteRenderer cutoutBase;
	
	[SerializeField]
	private Sprite cutoutBaseGreen;
	
	public void Use ()
	{
	Cutout.useObject = newUseObject;
	cutoutBase.sprite = cutoutBaseGreen;
	audio.Play();
	}
}
