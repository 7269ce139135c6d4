/*
 * Lays out the bars from index firstBar up to bars evenly over a height of startDistance plus the
 * target's local y, clamped at zero. Start switches those bars on and lays them out once; Update
 * repeats the layout each frame only when activeMove is set.
 */
using UnityEngine;

public class BarsPosition : MonoBehaviour 
{
	[SerializeField]
	private bool activeMove;
	
	[SerializeField]
	private int firstBar;
	
	[SerializeField]
	private int bars;		//Максимальньное колличество бар
	
	[SerializeField]
	private float startDistance;		//Дистанция в зависимости от миньона

	[SerializeField]
	private Transform target;		//Миньон
	
	[SerializeField]
	private Transform[] Bars;	//Массив бар

	private float distance;
	private float step;
	
	private void Start () 
	{
		for (int i = firstBar; i < bars; i++)
		{
			if (Bars[i] != null)
			{
			Bars[i].gameObject.SetActive(true);
			}	
		}
		Active ();
	}

	private void Update () 
	{
		if (activeMove)
		{
		Active ();
		}
	}
	
	private void Active ()
	{
	if (target != null)
		{
		distance = startDistance + target.localPosition.y;
		}
		else
		{
		distance = startDistance;
		}
		
		if (distance < 0)
		{
		distance = 0;	
		}
		
		step = distance / bars;		
		
		for (int i = firstBar; i < bars; i++)
		{
    	if (Bars[i] != null)
    	{
    	// Bar i sits at step times (bars - i): with bars 4 and distance 8, step is 2, so bar 0 is
    	// at 8 and bar 3 at 2.
    	Bars[i].localPosition = new Vector2 (0, step * (bars - i));
    	}   	
		}
	}
}
