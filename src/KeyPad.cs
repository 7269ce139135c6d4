/*
 * Runs an on-screen keypad for entering a stand's code. Use opens it for one stand and blocks
 * player input, digits are typed with buttons or keys, and Enter compares the text with the
 * stand's keyPadAnswer. A one-second result message follows, and a correct code triggers the stand
 * before Exit restores input and re-enables the stand. Exit relies on Use having set currentStand.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class KeyPad : MonoBehaviour {

	[SerializeField] private Text uiText;

	private Stand currentStand;

	private Panel panel;
	
	[SerializeField] private Button [] uiKeys;
	[SerializeField] private Button uiDelete;

	[SerializeField] private Button uiEnter;
	[SerializeField] private Button uiExit;
	[SerializeField] private Button uiContinue;

	[SerializeField] private EventSystem eventSystem;

	[SerializeField] private AudioClip keyPadFalse;

	[HideInInspector] public string lastEntered;

	[SerializeField] private Color gray;
	[SerializeField] private Color green;
	[SerializeField] private Color red;

	public GameObject uiKeyPad;

	private bool buttonsAllow = true;

	private bool keyboardMode = true;
	

	void Start () {
		panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ();
	}

	void Update () {
		// Keyboard handling applies only when no joystick is listed, the keypad is shown and no
		// result message is running.
		if (Input.GetJoystickNames ().Length == 0) {
			keyboardMode = true;
		} else {
			keyboardMode = false;
		}

		if (uiKeyPad.activeSelf && keyboardMode && buttonsAllow) {
			KeyboardController ();
		}
	}

	private void KeyboardController () {
		BaseEventData Data = new BaseEventData (eventSystem);
		
		// Keys 1 to 9, on the top row or the keypad, submit uiKeys[0] to uiKeys[8]; 0 has no key
		// here. A backspace in inputString submits Delete.
		for (int i = 1; i < 10; i++) {
			if (Input.GetKeyDown (i.ToString ()) || Input.GetKeyDown ("[" + i.ToString () + "]")) {
				uiKeys [i-1].OnSubmit (Data);
				audio.Play ();
			}
		}

		char symbol;
		foreach (char c in Input.inputString) {
			symbol = c;
			if (symbol == "\b"[0]) {
				uiDelete.OnSubmit (Data);
				audio.Play ();
			} 
		}

		if (Input.GetButtonDown ("Submit")) {
			uiEnter.OnSubmit (Data);
		}
	}

	public void Use (GameObject stand) {
		currentStand = stand.GetComponent <Stand> ();
		BlockInputs.blockInputs = true;

		panel.activePlayer.GetComponent <PlayerControl> ().h = 0;
		currentStand.enabled = false;

		if (keyboardMode) {
			eventSystem.SetSelectedGameObject (uiContinue.gameObject, new BaseEventData (eventSystem));
			uiContinue.OnSelect (new BaseEventData (eventSystem));
			// In keyboard mode the input module is off while the keypad is open, which leaves key
			// handling to KeyboardController. Exit turns the module back on.
			eventSystem.GetComponent <StandaloneInputModule> ().enabled = false;
		} else {
			eventSystem.GetComponent <StandaloneInputModule> ().enabled = true;
			eventSystem.SetSelectedGameObject (uiExit.gameObject, new BaseEventData (eventSystem));
			uiExit.OnSelect (new BaseEventData (eventSystem));
		}

		uiKeyPad.SetActive (true);
	}

	public void ButtonNumber (string number) {
		// Entry stops at 10 characters. Neither typing nor Delete works while a result message is
		// shown.
		if (buttonsAllow && uiText.text.Length < 10) {
			uiText.text = uiText.text + number;
		}
	}

	public void Delete () {
		if (buttonsAllow && uiText.text.Length != 0) {
			uiText.text = uiText.text.Substring (0, uiText.text.Length - 1);
		}
	}

	public void Exit () {
		uiText.text = string.Empty;

		uiKeyPad.SetActive (false);
		currentStand.enabled = true;
		BlockInputs.blockInputs = false;
		eventSystem.GetComponent <StandaloneInputModule> ().enabled = true;
	}

	public void Enter () {
		if (buttonsAllow) {
			lastEntered = uiText.text;
			
			if (uiText.text == currentStand.keyPadAnswer) {
				StartCoroutine ("TrueCode");
			} else {
				StartCoroutine ("FalseCode");
			}
		}
	}

	private IEnumerator TrueCode () {
		// buttonsAllow stays false for the one-second message, so Enter cannot start a second
		// check in the meantime.
		buttonsAllow = false;

		audio.Play ();
		
		uiText.text = "ACCESS GRANTED";
		uiText.color = green;
		
		yield return new WaitForSeconds (1f);
		
		buttonsAllow = true;
		
		uiText.text = string.Empty;
		uiText.color = gray;

		// The stand acts only after the message clears, and then the keypad closes through Exit.
		currentStand.Use ();

		if (currentStand.GetComponent <Stand> ().lift) {
			currentStand.GetComponent <Stand> ().LiftGreen ();
		}

		Exit ();
	}

	private IEnumerator FalseCode () {
		buttonsAllow = false;

		AudioSource.PlayClipAtPoint (keyPadFalse, transform.position);
		
		uiText.text = "ACCESS DENIED";
		uiText.color = red;
		
		yield return new WaitForSeconds (1f);
		
		buttonsAllow = true;
		
		uiText.text = string.Empty;
		uiText.color = gray;
	}
}
