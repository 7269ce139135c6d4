/*
 * Acts as a bomb target with an animated table. Each frame, the Up flag of the table's animator is
 * cleared while the player is above the table and within 2.42 units of its x, and set otherwise,
 * with a sound on each change. Each bomb that enters is destroyed and advances a hit counter that
 * cycles 1, 2, 3. Each hit schedules its own number of explosions, briefly shows a screen sprite
 * chosen by the counter, and switches the player's bomb dropping off for a set time.
 */
using UnityEngine;
using System.Collections;

public class Level108WoodFinish : MonoBehaviour {

	[SerializeField]
	private GameObject bombExplosion;
	[SerializeField]
	private GameObject bombCircle;
	[SerializeField]
	private AudioClip boom;
	[SerializeField]
	private BombDrop BombDrop;
	[SerializeField]
	private AudioClip tableSound;
	[SerializeField]
	private Animator tableAnim;
	[SerializeField]
	private SpriteRenderer screen;
	[SerializeField]
	private Sprite[] Sprites;
	/// <summary>
	/// Hit count from 0 to 3. It goes back to 0 after the third hit, and Table uses it to pick a
	/// sprite.
	/// </summary>
	private int i;
	private Transform myTransform;
	private Transform player1Tr;

	private void Start()
	{
		myTransform = transform;
		player1Tr = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
	}

	private void Update()
	{
		TableAnimation();
	}

	private void TableAnimation()
	{
		// The GetBool checks make the sound play only when the flag actually changes.
		if(player1Tr.position.y > myTransform.position.y)
		{
			if(player1Tr.position.x > myTransform.position.x-2.42f)
			{
				if(player1Tr.position.x < myTransform.position.x+2.42f)
				{
					if(tableAnim.GetBool("Up"))
					{
						tableAnim.SetBool("Up", false);
						AudioSource.PlayClipAtPoint(tableSound, myTransform.position);
					}
				}
				else if(!tableAnim.GetBool("Up"))
				{
					tableAnim.SetBool("Up", true);
					AudioSource.PlayClipAtPoint(tableSound, myTransform.position);
				}
			}
			else if(!tableAnim.GetBool("Up"))
			{
				tableAnim.SetBool("Up", true);
				AudioSource.PlayClipAtPoint(tableSound, myTransform.position);
			}
		}
		else if(!tableAnim.GetBool("Up"))
		{
			tableAnim.SetBool("Up", true);
			AudioSource.PlayClipAtPoint(tableSound, myTransform.position);
		}
	}

	private void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Bomb") {
			Destroy(col.gameObject);
			i++;
			if(i == 1)
			{
				Invoke("Explosion",1f);
				Invoke("Explosion",1.5f);
				Invoke("Explosion",2f);
				// Dropping stays off for 3 s, which is 1 s after the last of the three explosions.
				StartCoroutine("BombDropOnOff", 3f);
			}
			
			if(i == 2)
			{
				Invoke("Explosion",1f);
				StartCoroutine("BombDropOnOff", 2f);
			}
			
			if(i == 3)
			{
				Invoke("Explosion",1f);
				Invoke("Explosion",2f);
				Invoke("Explosion",2.5f);
				Invoke("Explosion",3.2f);
				Invoke("Explosion",3.6f);
				Invoke("Explosion",4f);
				// On the third hit there are six explosions over 4 s, and dropping comes back at 5
				// s.
				StartCoroutine("BombDropOnOff", 5f);
			}

			// Table runs up to its first yield straight away, so it reads i before the reset
			// below. The third hit therefore shows Sprites[3], and Sprites needs at least four
			// entries.
			StartCoroutine("Table");
			
			if(i == 3)
				i = 0;
		}
	}

	private IEnumerator BombDropOnOff(float wait)
	{
		BombDrop.allow = false;
		yield return new WaitForSeconds(wait);
		// bombLaid is cleared before allow is set again, so the player can drop a new bomb once
		// the wait ends.
		BombDrop.bombLaid = false;
		BombDrop.allow = true;
	}

	private IEnumerator Table()
	{
		audio.Play();
		screen.sprite = Sprites[i];
		yield return new WaitForSeconds(0.5f);
		screen.sprite = Sprites[0];
	}

	private void Explosion()
	{	
		// Each explosion appears within 2 units either side of this object at its own height, and
		// it shakes the main camera.
		Vector3 position = new Vector3(myTransform.position.x + Random.Range(-2F, 2f), myTransform.position.y, myTransform.position.z);
		Instantiate(bombExplosion, position , Quaternion.identity);
		Instantiate(bombCircle, position , Quaternion.identity);
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().Shake(new Vector2(0f,-0.2f), 0.12f, false);
		AudioSource.PlayClipAtPoint(boom, position);
	}
}
