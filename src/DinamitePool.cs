/*
 * Keeps a fixed set of dynamite copies that are created once, inactive, when the pool wakes. Each
 * request reuses the first idle copy instead of instantiating a new one.
 */
using UnityEngine;

public class DinamitePool : MonoBehaviour 
{
	[SerializeField]
	private GameObject dinamite;
	[SerializeField]
	private int amount = 5;
	
	private GameObject[] dinamites;
	private float d;
		
	private void Awake()
	{
		dinamites = new GameObject[amount];
		
		InstantiateDinamites();
	}
			
	private void InstantiateDinamites()
	{
		for(int i = 0; i < amount; i++)
		{
			dinamites[i] = Instantiate(dinamite, transform.position, transform.rotation) as GameObject;
			dinamites[i].SetActive(false);
		}
	}
	
	public void ActivateDinamites(Vector3 spawnPos)
	{
		for(int i = 0; i < amount; i++)
		{
			// Only the first inactive entry is used. If every copy is already active, the call
			// does nothing.
			if(!dinamites[i].activeSelf)
			{
				dinamites[i].SetActive(true);
				dinamites[i].GetComponent<Dinamite>().Activate(spawnPos);
				if(Application.loadedLevelName == "Level110") 
				{
					if(GameObject.FindGameObjectWithTag("Enemy") != null)
					{
						// The throw's horizontal speed follows the tagged enemy's x scale, so its
						// facing sets the direction. If no enemy is found, d keeps its last value,
						// which is zero before the first find.
						d = GameObject.FindGameObjectWithTag("Enemy").transform.localScale.x;
					}
					dinamites[i].rigidbody2D.velocity = new Vector3 (d * 1.2f, -6f, 0f);
					dinamites[i].renderer.sortingLayerName = "Defauld";
					dinamites[i].renderer.sortingOrder = 1;
				}
				return;
			}
				
		}
	}
	
}
