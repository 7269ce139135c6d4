/*
 * Picks textures by LevelColor in Awake, Blue to Orange mapping to indexes 0 to 3, and writes them
 * onto the WaterEdge and WaterFill materials, so both arrays need an entry at that index.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
	public enum SwitchLevelColor{Blue, Purple, Green, Orange}
	public SwitchLevelColor LevelColor;

	public Material WaterEdge;
	public Material WaterFill;
	public Texture[] WaterEdgeTextures;
	public Texture[] WaterFillTextures;

	int i;

	void Awake()
	{
		switch (LevelColor)
		{
		case SwitchLevelColor.Blue:
			i = 0;
			break;
		case SwitchLevelColor.Purple:
			i = 1;
			break;
		case SwitchLevelColor.Green:
			i = 2;
			break;
		case SwitchLevelColor.Orange:
			i = 3;
			break;
		}

		WaterEdge.mainTexture = WaterEdgeTextures[i];
		WaterFill.mainTexture = WaterFillTextures[i];
	}
}
