/*
 * Fades a localized text and its shadow in and out together after Show is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoText : MonoBehaviour {

	private bool on;

	private float t = 0f;
	private Color newColor1;
	private Color newColor2;

	private Text Text;
	private Shadow Shadow;


	public void Show () {
		on = true;
	}
	
	void Start () {
		Text = GetComponent <Text> ();
		Text.text = LanguageManager.GetText ("infoGirlOnly");

		Shadow = GetComponent <Shadow> ();
	}

	void Update () {
		// t rises by 0.08 per frame up to 6, drops to 4, then falls to 0. Alpha is t clamped to
		// the range 0 to 1, so the text stays fully visible for about 100 frames.
		if (on && t < 6f) {
			t += .08f;
		} else if (on && t > 4f) {
			t = 4f;
			on = false;
		} else if (!on && t > 0f) {
			t -= .08f;
		} else if (!on && t < 0f) {
			t = 0f;
		}
		
		newColor1 = Color.white;
		newColor2 = Color.black;
		
		newColor1.a = Mathf.Clamp (t, 0f, 1f);
		newColor2.a = Mathf.Clamp (t, 0f, 1f);
		
		Text.color = newColor1;
		Shadow.effectColor = newColor2;
	}
}
