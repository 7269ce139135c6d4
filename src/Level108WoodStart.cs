/*
 * While a bomb overlaps this area, its circle collider is made a trigger so it passes through. It
 * becomes solid again on exit.
 */
using UnityEngine;

public class Level108WoodStart : MonoBehaviour {
	
	private void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Bomb")
		{
			col.gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
		}
	}
	
	private void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "Bomb")
		{
			col.gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
		}
	}
}
