/*
 * Shows the death screen when KillTriggerPanelOn is called while killed is false. It closes an
 * open keypad, blocks input and pausing, blurs or blacks out the view, and selects Restart with
 * Continue disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KillTriggerMain : MonoBehaviour {

	[HideInInspector] public bool killed;
	[SerializeField] private GameObject uiPauser;

	[HideInInspector] public string mainText;
	[SerializeField] private Text uiText;

	[SerializeField] private Button uiContinue;
	[SerializeField] private Button uiRestart;

	[SerializeField] private EventSystem eventSystem;

	[SerializeField] private AudioClip SoundKillTriggerMain;

	private Panel panel;

	private BlurEffect BlurEffect;


	void Start () {
		panel = GameObject.FindGameObjectWithTag ("Panel").GetComponent <Panel> ();

		BlurEffect = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <BlurEffect> ();
	}

	public void KillTriggerPanelOn () {
		if (!killed) {
			if (GameObject.FindGameObjectWithTag ("KeyPad").GetComponent <KeyPad> ().uiKeyPad.activeSelf) {
				GameObject.FindGameObjectWithTag ("KeyPad").GetComponent <KeyPad> ().Exit ();
			}

			BlockInputs.blockInputs = true;
			panel.pauser.GetComponent <Pauser> ().allowPauser = false;

			// Effects level 2, which is the default when the preference is unset, uses the camera
			// blur; any other value uses the black canvas.
			if (PlayerPrefs.GetInt ("Effects", 2) == 2) {
				BlurEffect.enabled = true;
			} else {
				panel.CanvasBlack.Black (true);
			}

			// The caller must set mainText beforehand, as KillTrigger does.
			uiText.text = mainText;

			uiContinue.interactable = false;

			eventSystem.SetSelectedGameObject (uiRestart.gameObject);
			uiRestart.OnSelect (new BaseEventData (eventSystem));

			uiPauser.SetActive (true);

			AudioSource.PlayClipAtPoint (SoundKillTriggerMain, transform.position);
		}

		// killed is set after the check, so later calls do nothing until it is cleared.
		killed = true;
	}
}
