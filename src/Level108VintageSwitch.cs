/*
 * Holds a red/blue flag and scrolls the vertical texture offset of two line objects, at a fixed
 * amount per frame, toward 0 when red and 0.5 when not. Each toggle counts the bomb boxes in play
 * plus the bombs the player holds. If the total is more than two, the flag is set back to red
 * after 0.2 s.
 */
using UnityEngine;

public class Level108VintageSwitch : MonoBehaviour {

	[SerializeField]
	private GameObject Line1;
	[SerializeField]
	private GameObject Line2;
	private float Offset;
	[HideInInspector]
	public bool red = true;
	
	public void Use()
	{
		red = !red;
		CheckBombs();
	}
	
	private void Update()
	{
		// At 0.015 per frame, the offset crosses its 0 to 0.5 range in about 34 frames. The clamps
		// below stop it overshooting.
		if(red && Offset>0f)
			Offset-=0.015f;
		else
		if(!red && Offset<0.5f)
			Offset+=0.015f;

		if(Offset > 0.5f)
			Offset = 0.5f;

		if(Offset < 0f)
			Offset = 0f;
		
		Line1.renderer.material.mainTextureOffset = new Vector2(Line1.renderer.material.mainTextureOffset.x,Offset);
		Line2.renderer.material.mainTextureOffset = new Vector2(Line2.renderer.material.mainTextureOffset.x,Offset);
	}
	
	private void CheckBombs()
	{
		int _bombs = 0;
		GameObject [] _gos = GameObject.FindGameObjectsWithTag("Trigger");
		for(int i = 0; i < _gos.Length; i++)
		{
			if(_gos[i].name == "BombBoxDrop(Clone)")
				_bombs++;
		}
		
		_bombs += GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.GetComponent<BombDrop>().bombCount;
		
		// More than two means three or more. Forcing red then also brings the lines back to offset
		// 0.
		if(_bombs > 2)
		{
			Invoke("BrakeMoving",0.2f);
		}
	}
	
	private void BrakeMoving()
	{
		red = true;
	}
}
