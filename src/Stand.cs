/*
 * Lets the active player operate a stand within reach by pressing Use, and routes that press by
 * mode. An ordinary stand forwards it to components on useObject, a trigger stand activates
 * objects, and a keypad stand hands itself to the scene's KeyPad. Distance, input blocking and the
 * ghost check are evaluated every frame in Update against the player transform that Panel reports
 * as active. Optional sprite lists cycle on each press and can spring back after a short delay.
 * LiftGreen turns a keypad stand into an ordinary one, so later presses go through Use.
 */
using UnityEngine;
using System.Collections;

public class Stand : MonoBehaviour
{
	public GameObject useObject;
	[SerializeField]
	private bool keyPadMode;
	public string keyPadAnswer;
	[SerializeField]
	private Sprite keyPadSprite;
	public bool lift;	
	[SerializeField]
	private bool greenOnStart;
	[SerializeField]
	private Texture liftLineGreen;
	[SerializeField]
	private AudioClip liftKeyPadTrue;
	[SerializeField]
	private bool girlOnly;
	[SerializeField]
	private AudioClip girlOnlyFalse;
	[SerializeField]
	private InfoText InfoText;
	[SerializeField]
	private bool standOnMode;
	[SerializeField]
	GameObject[] ObjectsOn;
	[SerializeField]
	private Sprite[] Colors;
	[SerializeField]
	private float workDistance = 3.5f;

	[SerializeField]
	private bool pressingButton;

	Panel panel;

	Transform myTransform;
	Transform activePlayerTransform;
	float distance;
	/// <summary>
	/// c is the index of the sprite shown from Colors; it starts at 0, so the first press shows
	/// Colors[1].
	/// </summary>
	int c;

	void Start ()
	{
		myTransform = transform;
		panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();

		if (keyPadMode)
		{
			GetComponent<SpriteRenderer>().sprite = keyPadSprite;
		}
		if (greenOnStart)
		{
			// Runs after the keypad sprite is set, so the stand keeps keyPadSprite even though
			// keyPadMode is cleared.
			LiftGreen();
		}
	}

	void Update ()
	{
		// Re-read every frame because Panel's active player can change; the distance is measured
		// to whichever player it points at now.
		activePlayerTransform = panel.activePlayerTransform;
		distance = Vector3.Distance(activePlayerTransform.position, myTransform.position);

		if (distance < workDistance
		    && !BlockInputs.blockInputs
		    && OperationController.playerActions.Use.WasPressed)
		{
			// A ghost at a girl-only stand gets the info text instead of the stand's own sound;
			// every other press plays the AudioSource, whose clip LiftGreen may have replaced.
			if (girlOnly && activePlayerTransform.GetComponent<PlayerControl>().ghost)
			{
				GirlOnly();
			}
			else
			{
				audio.Play();
			}

			// Если это обычный стенд, то он будет использоваться
			if (!standOnMode 
			    && !keyPadMode)
			{
				if (girlOnly && activePlayerTransform.GetComponent<PlayerControl>().ghost)
				{
					AudioSource.PlayClipAtPoint(girlOnlyFalse, transform.position);
				}
				else
				{
					Use ();
				}
			}

			// Если это станд - тригер, то Objects которые стоят у него будут включаться
			if (standOnMode)
			{
				for (int i = 0; i < ObjectsOn.Length; i ++)
				{
					if (ObjectsOn[i] != null)
					{
						ObjectsOn[i].SetActive(true);
					}	
				}
			}


			if (keyPadMode 
			&& GameObject.FindGameObjectWithTag("KeyPad").GetComponent<KeyPad>() != null)
			{
				GameObject.FindGameObjectWithTag("KeyPad").GetComponent<KeyPad>().Use(gameObject);
			}

			// Если у стенда есть цвет(ы)
			if (Colors.Length > 0 && !keyPadMode)
			{
				if (girlOnly && activePlayerTransform.GetComponent<PlayerControl>().ghost)
				{
				}
				else
				{
					// Advances c and wraps it: with three sprites c goes 0 to 1, 1 to 2, and from
					// 2 (not ≤ 1) back to 0.
					if (c <= Colors.Length - 2)
					{
						c++;
					}
					else
					{
						c = 0;
					}
					
					GetComponent<SpriteRenderer>().sprite = Colors[c];
				}
			}

			// Если кнопка турнет, то она появится отжатой через 0.18 сек
			if (pressingButton)
			{
				// Started by name; the coroutine later forces Colors[0], so this needs at least
				// one sprite in Colors.
				StartCoroutine("PressingButton");
			}
		}
	}

	// Если кнопка тиснет, то она появится отжатой через 0.18 сек
	IEnumerator PressingButton()
	{
		yield return new WaitForSeconds(0.18f);
		GetComponent<SpriteRenderer>().sprite = Colors[0];
		c = 0;
	}
	
	

	void GirlOnly ()
	{
		InfoText.Show();
	}

	// Станд (кнопка, клавиатура, выклячатель), который отсложивает лифт, 
	// загорися зелёным, вместе зелёной линией у лифта
	public void LiftGreen()
	{
		// Looks up LiftLine on the parent or its children, so the line must share the stand's
		// parent; clearing keyPadMode makes later presses call Use and cycle Colors, and the new
		// clip plays on them.
		myTransform.parent.GetComponentInChildren<LiftLine>().renderer.material.mainTexture = liftLineGreen;
		keyPadMode = false;
		audio.clip = liftKeyPadTrue;
	}

	/// <summary>
	/// Используетемый обьект
	/// </summary>
	public void Use()
	{
		// Each component type present on useObject is triggered, so an object carrying several of
		// them gets several calls; Level108Controller is the one sent Use2.
		if (useObject.GetComponent<CameraAction>() != null)
		{
			useObject.GetComponent<CameraAction>().Use();
		}
		if (useObject.GetComponent<Door>() != null)
		{
			useObject.GetComponent<Door>().Use();
		}

		if (useObject.GetComponent<Lift>() != null)
		{
			useObject.GetComponent<Lift>().Use();
		}
		if (useObject.GetComponent<LiftHorizontal>() != null)
		{
			useObject.GetComponent<LiftHorizontal>().Use();
		}

		if (useObject.GetComponent<Teleport>() != null)
		{
			useObject.GetComponent<Teleport>().Use();
		}

		if (useObject.GetComponent<Level104StandNumber>() != null)
		{
			useObject.GetComponent<Level104StandNumber>().Use();
		}
		if (useObject.GetComponent<Level104StandElectric>() != null)
		{
			useObject.GetComponent<Level104StandElectric>().Use();
		}

		if (useObject.GetComponent<Level106Controller>() != null)
		{
			useObject.GetComponent<Level106Controller>().Use();
		}
		if (useObject.GetComponent<Level106LightSwitch>() != null)
		{
			useObject.GetComponent<Level106LightSwitch>().Use();
		}

		if (useObject.GetComponent<Level107Helm>() != null)
		{
			useObject.GetComponent<Level107Helm>().Use();
		}

		if (useObject.GetComponent<Level108Controller>() != null)
		{
			useObject.GetComponent<Level108Controller>().Use2();
		}
		if (useObject.GetComponent<Level108StandTv>() != null)
		{
			useObject.GetComponent<Level108StandTv>().Use();
		}

		if (useObject.GetComponent<Level109Power>() != null)
		{
			useObject.GetComponent<Level109Power>().Use();
		}
		if (useObject.GetComponent<Level109Stand>() != null)
		{
			useObject.GetComponent<Level109Stand>().Use();
		}
		if (useObject.GetComponent<Level109Wheel>() != null)
		{
			useObject.GetComponent<Level109Wheel>().Use();
		}
		if (useObject.GetComponent<Level109CameraAction>() != null)
		{
			useObject.GetComponent<Level109CameraAction>().Use();
		}

		if (useObject.GetComponent<Level110Finish>() != null)
		{
			useObject.GetComponent<Level110Finish>().Use();
		}
	}
}
