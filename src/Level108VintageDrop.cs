/*
 * Runs the drop sequence behind a two-state switch. Use reads the switch's red flag: red triggers
 * the background and then a timed barrage of pooled dynamite, three balls and a final row of
 * dynamite, and this happens only once. Blue drops three bomb boxes at once and puts the switch
 * back to red. The red path is a chain of Invoke calls, each scheduled from the step before it.
 * Every spawn writes its x coordinate into the shared pos field.
 */
using UnityEngine;
using System.Collections;

public class Level108VintageDrop : MonoBehaviour {
	
	[SerializeField]
	private Level108VintageSwitch Level108VintageSwitch;
	[SerializeField]
	private GameObject ball;
	[SerializeField]
	private GameObject bombBoxDrop;
	[SerializeField]
	private DinamitePool DinamitePool;
	[SerializeField]
	private Level108Background Level108Background;
	[HideInInspector]
	public bool oneTime;
	/// <summary>
	/// Scratch x coordinate. Each spawn method overwrites it before using it.
	/// </summary>
	private float pos;
	/// <summary>
	/// Ball index. It starts at 0 and only grows, which spreads the three balls across the level.
	/// </summary>
	private int s;
	
	public void Use () {
		if (Level108VintageSwitch.red)
		{
			if (!oneTime){
				Red();
				oneTime=true;
			}
			else
				audio.Play();				
		}
		else
		{
			Blue();
			// After a blue drop the switch is forced back to red, so another blue drop needs
			// another toggle.
			Level108VintageSwitch.red = true;
		}		
	}
	
	private void Red()
	{
		Level108Background.Use();
		// The barrage starts 3 s after this call, and StartDroping waits a further second. The
		// first dynamite therefore appears about 4 s after Use.
		Invoke("StartDroping",3f);	
	}
	
	private void Blue()
	{
		// Each bomb box gets a random x inside a narrow band. With delays of 0.2, 0.8 and 0.6 s,
		// the left box lands first, then the right, then the middle.
		StartCoroutine(Bomb(0.2f, Random.Range(-22.6f,-22.3f)));
		StartCoroutine(Bomb(0.8f, Random.Range(-19.05f,-18.75f)));
		StartCoroutine(Bomb(0.6f, Random.Range(-15.5f,-15.2f)));
	}
	
	private void StartDroping()
	{
		// 26 dynamites at 0.5 s intervals, from 1 s to 13.5 s after this call.
		Invoke("InstantiateDinamite", 1f);
		Invoke("InstantiateDinamite", 1.5f);
		Invoke("InstantiateDinamite", 2f);
		Invoke("InstantiateDinamite", 2.5f);
		Invoke("InstantiateDinamite", 3f);
		Invoke("InstantiateDinamite", 3.5f);
		Invoke("InstantiateDinamite", 4f);
		Invoke("InstantiateDinamite", 4.5f);		
		Invoke("InstantiateDinamite", 5f);
		Invoke("InstantiateDinamite", 5.5f);
		Invoke("InstantiateDinamite", 6f);
		Invoke("InstantiateDinamite", 6.5f);
		Invoke("InstantiateDinamite", 7f);
		Invoke("InstantiateDinamite", 7.5f);
		Invoke("InstantiateDinamite", 8f);
		Invoke("InstantiateDinamite", 8.5f);
		Invoke("InstantiateDinamite", 9f);
		Invoke("InstantiateDinamite", 9.5f);
		Invoke("InstantiateDinamite", 10f);
		Invoke("InstantiateDinamite", 10.5f);
		Invoke("InstantiateDinamite", 11f);
		Invoke("InstantiateDinamite", 11.5f);
		Invoke("InstantiateDinamite", 12f);
		Invoke("InstantiateDinamite", 12.5f);
		Invoke("InstantiateDinamite", 13f);
		Invoke("InstantiateDinamite", 13.5f);
		
		// 18 more at 0.2 s intervals, from 13.7 s to 17.1 s.
		Invoke("InstantiateDinamite", 13.7f);
		Invoke("InstantiateDinamite", 13.9f);
		Invoke("InstantiateDinamite", 14.1f);
		Invoke("InstantiateDinamite", 14.3f);
		Invoke("InstantiateDinamite", 14.5f);
		Invoke("InstantiateDinamite", 14.7f);
		Invoke("InstantiateDinamite", 14.9f);
		Invoke("InstantiateDinamite", 15.1f);		
		Invoke("InstantiateDinamite", 15.3f);
		Invoke("InstantiateDinamite", 15.5f);
		Invoke("InstantiateDinamite", 15.7f);
		Invoke("InstantiateDinamite", 15.9f);
		Invoke("InstantiateDinamite", 16.1f);
		Invoke("InstantiateDinamite", 16.3f);
		Invoke("InstantiateDinamite", 16.5f);
		Invoke("InstantiateDinamite", 16.7f);
		Invoke("InstantiateDinamite", 16.9f);
		Invoke("InstantiateDinamite", 17.1f);	
		
		// Three balls follow at 0.5 s intervals, and the final row comes at 19 s.
		Invoke("InstantiateBall",17.5f);
		Invoke("InstantiateBall",18f);
		Invoke("InstantiateBall",18.5f);
		Invoke("InstantiateFinalDinamites",19f);
	}
	
	private void InstantiateFinalDinamites()
	{
		pos = -25.2f;
		// Nine dynamites placed 1.6 apart, from x = -25.2 to -12.4 (-25.2 + 8 × 1.6), all at
		// height 9.
		for(int i = 0; i < 9; i++)
		{
			float secondPos = pos+i*1.6f;
			DinamitePool.ActivateDinamites(new Vector3(secondPos , 9f, 0f));
		}		
	}
	
	private void InstantiateDinamite()
	{		
		// A new random x between -26 and -11.8 on each call, so each scheduled dynamite falls at
		// its own spot.
		pos = Random.Range(-11.8f,-26f);
		DinamitePool.ActivateDinamites(new Vector3(pos , 9f, 0f));
	}
	
	private void InstantiateBall()
	{
		// For s = 0, 1 and 2 this gives x = -22.5, -18.9 and -15.3. Each ball gets a random z
		// rotation from 1 to 358 degrees.
		pos = -22.5f+s*3.6f;
		Instantiate(ball, new Vector3(pos, 10f, 0f), Quaternion.Euler(new Vector3(0, 0, Random.Range(1, 359))));
		s++;
	}
	
	private IEnumerator Dinamite(float delay, float pos)
	{
		yield return new WaitForSeconds(delay);
		// Passing 0 as pos picks a random x from the same range as InstantiateDinamite.
		if(pos == 0)
			pos = Random.Range(-11.8f,-26f);
		DinamitePool.ActivateDinamites(new Vector3(pos , 9f, 0f));
	}
	
	private IEnumerator Bomb(float delay, float pos)
	{
		yield return new WaitForSeconds(delay);
		Instantiate(bombBoxDrop, new Vector3(pos, 9, 0), transform.rotation);
	}	
}
