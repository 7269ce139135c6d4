using UnityEngine;
using UnityEngine.UI;

public class FindText : MonoBehaviour {

	bool oneTime;

	void Update () {
		if (!oneTime) {
			Find();
		}
	}

	/// <summary>
	/// Logs every Text, including inactive ones, and marks those without a UIText component.
	/// </summary>
	void Find () {
		oneTime = true;

		Text[] FindTextObjects = Resources.FindObjectsOfTypeAll (typeof (Text)) as Text[];
	
		foreach (Text FindTextObject in FindTextObjects) {

			if (FindTextObject.GetComponent<UIText> () == null) {
				// The names of the parent and grandparent are read, so each Text needs two parent
				// levels.
				Debug.Log ("!!!!!!!!!!   NO CHINESE LANGUAGE   !!!!!!!!!! " + FindTextObject.transform.parent.transform.parent.gameObject.name + " > " + FindTextObject.transform.parent.gameObject.name + " > " + FindTextObject.gameObject.name + " = " + FindTextObject.font);
		} else {
				Debug.Log (FindTextObject.font + " = " + FindTextObject.transform.parent.transform.parent.gameObject.name + " > " + FindTextObject.transform.parent.gameObject.name + " > "  + FindTextObject.gameObject.name);
		}
		}
	}
}
