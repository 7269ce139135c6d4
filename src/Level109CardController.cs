/*
 * Each Use turns the current card away and the next of four toward the front, in a cycle.
 */
using UnityEngine;

public class Level109CardController : MonoBehaviour {
	
	[SerializeField]
	private Level109Card[] Cards;
	private int i = 2;
	
	public void Use()
	{
		Cards[i].front = false;
		// The index goes 2, 3, 0, 1, 2 and so on, so Cards needs four entries.
		if(i<3)
			i++;
		else
			i = 0;
		
		Cards[i].front = true;
	}	
	
}
