/*
 * Shows the control prompt for the guide's current stop, either as a blinking controller sprite or
 * as a keyboard key name, and switches between the two to match the last input used. Each
 * LateUpdate reads HelperGuidePoint.index, decides the input type, fills the sprite or the text,
 * and toggles which of the two objects is visible only when the type changes. The level type saved
 * in PlayerPrefs can hold all of this back for an intro or swap in other sprites for the first
 * stop.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class HelperOperation : MonoBehaviour {

	[SerializeField] private SpriteRenderer image;
	[SerializeField] private Text text;

	[SerializeField] private HelperGuide HelperGuide;
	[SerializeField] private HelperGuidePoint HelperGuidePoint;

	[SerializeField] private Sprite [] controllerPositive;
	[SerializeField] private Sprite [] controllerNegative;
	private Sprite [] controllerCurrent;

	[SerializeField] private Sprite [] Leafs;

	private bool introMode;
	private bool pictureTypeKeyboard;
	private bool final;

	private int actionNumber;
	private string buttonName;

	private bool inputTypeKeyboard = true;

	private int i;


	void Start () {
		// Level type 0 suspends the prompts for 60 seconds, until IntroDone runs. Type 2 swaps
		// slot 0 of both sprite sets for the Leafs pair.
		if (PlayerPrefs.GetInt ("Level101Type", 1) == 0) {
			introMode = true;
			Invoke ("IntroDone", 60);
		}

		if (PlayerPrefs.GetInt ("Level101Type", 1) == 2) {
			final = true;

			controllerPositive[0] = Leafs[0];
			controllerNegative[0] = Leafs[1];
		}

		controllerCurrent = controllerPositive;
		ContantBlinking ();
	}

	/// <summary>
	/// Swapping the array reference every 0.4 seconds makes the sprite blink, because MakePicture
	/// reads controllerCurrent each frame.
	/// </summary>
	private void ContantBlinking () {
		if (controllerCurrent == controllerPositive) {
			controllerCurrent = controllerNegative;
		} else {
			controllerCurrent = controllerPositive;
		}

		Invoke ("ContantBlinking", 0.4f);
	}

	private void IntroDone () {
		introMode = false;

		audio.Play ();
	}

	void LateUpdate () {
		if (!introMode) {
			PictureController ();
		}
	}

	private void PictureController () {
		InputType ();
		MakePicture ();

		if (pictureTypeKeyboard != inputTypeKeyboard) {
			SetPicture ();
		}
	}

	private void InputType () {
		// With no input yet ("None"), the type saved by SetPicture is used, where 0 means
		// keyboard.
		if (OperationController.playerActions.LastInputType.ToString () == "KeyBindingSource") {
			inputTypeKeyboard = true;
		} else if (OperationController.playerActions.LastInputType.ToString () == "None") {
			if (PlayerPrefs.GetInt ("inputTypeKeyboard", 0) == 0) {
				inputTypeKeyboard = true;
			} else {
				inputTypeKeyboard = false;
			}
		} else {
			inputTypeKeyboard = false;
		}
	}

	public void MakePicture () {
		i = HelperGuidePoint.index;
		
		if (!inputTypeKeyboard) {
			if (i == 0) {
				image.sprite = controllerCurrent[0];
				image.transform.localEulerAngles = Vector3.zero;
			}

			// Stops 1 to 5 map to action list entries 2, 3, 5, 6 and 4. At any other index,
			// actionNumber keeps its last value.
			if (i == 1) {
				actionNumber = 2;
			}
			
			if (i == 2) {
				actionNumber = 3;
			}

			if (i == 3) {
				actionNumber = 5;
			}
			
			if (i == 4) {
				actionNumber = 6;
			}
			
			if (i == 5) {
				actionNumber = 4;
			}
			
			// Binding 1 supplies the controller button name here, while binding 0 supplies the
			// keyboard text below.
			buttonName = OperationController.playerActions.Actions[actionNumber].Bindings[1].Name;
			
			if (i > 0) {
				// The face buttons share sprite 1 and are told apart by rotation; for example, B
				// or Circle turns it 270 degrees. An unknown name switches to keyboard text for
				// this frame.
				if (buttonName == "A" || buttonName == "Cross") {
					image.sprite = controllerCurrent[1];
					image.transform.localEulerAngles = new Vector3 (0, 0, 180);
				} else if (buttonName == "B" || buttonName == "Circle") {
					image.sprite = controllerCurrent[1];
					image.transform.localEulerAngles = new Vector3 (0, 0, 270);
				} else if (buttonName == "X" || buttonName == "Square") {
					image.sprite = controllerCurrent[1];
					image.transform.localEulerAngles = new Vector3 (0, 0, 90);
				} else if (buttonName == "Y" || buttonName == "Triangle") {
					image.sprite = controllerCurrent[1];
					image.transform.localEulerAngles = new Vector3 (0, 0, 0);
				} else if (buttonName == "Left Bumper") {
					image.sprite = controllerCurrent[2];
					image.transform.localEulerAngles = new Vector3 (0, 0, 0);
				} else if (buttonName == "Right Bumper") {
					image.sprite = controllerCurrent[4];
					image.transform.localEulerAngles = new Vector3 (0, 0, 0);
				} else if (buttonName == "Left Trigger") {
					image.sprite = controllerCurrent[3];
					image.transform.localEulerAngles = new Vector3 (0, 0, 0);
				} else if (buttonName == "Right Trigger") {
					image.sprite = controllerCurrent[5];
					image.transform.localEulerAngles = new Vector3 (0, 0, 0);
				} else {
					inputTypeKeyboard = true;
				}
			}
		}
		if (inputTypeKeyboard) {
			if (i == 0) {
				text.text = OperationController.playerActions.Left.Bindings[0].Name + ", " + OperationController.playerActions.Right.Bindings[0].Name;
			}
			
			if (i == 1) {
				text.text = OperationController.playerActions.Jump.Bindings[0].Name;
			}
			
			if (i == 2) {
				text.text = OperationController.playerActions.Shot.Bindings[0].Name;
			}
			
			if (i == 3) {
				text.text = OperationController.playerActions.Use.Bindings[0].Name;
			}
			
			if (i == 4) {
				text.text = OperationController.playerActions.Ghost.Bindings[0].Name;
			}
			
			if (i == 5) {
				text.text = OperationController.playerActions.Bomb.Bindings[0].Name;
			}
		}

		// In final mode, stop 0 always shows the controller sprite, overriding any keyboard text.
		if (final && i == 0) {
			inputTypeKeyboard = false;

			image.sprite = controllerCurrent[0];
			image.transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// PictureController calls this only when the input type differs from the one last shown, so
	/// the visible object and the saved preference change once per switch.
	/// </summary>
	private void SetPicture () {
		pictureTypeKeyboard = inputTypeKeyboard;

		if (inputTypeKeyboard) {
			image.gameObject.SetActive (false);
			text.gameObject.SetActive (true);
		} else {
			image.gameObject.SetActive (true);
			text.gameObject.SetActive (false);
		}



		if (inputTypeKeyboard) {
			PlayerPrefs.SetInt ("inputTypeKeyboard", 0);
		} else {
			PlayerPrefs.SetInt ("inputTypeKeyboard", 1);
		}
	}
}
