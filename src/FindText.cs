/*
 * Logs every loaded Text object once, on the first Update, with its font, and flags each one that
 * lacks a UIText component.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindText : MonoBehaviour {

	bool oneTime;

	void Update () {
		if (!oneTime) {
			Find();
		}
	}

	void Find () {
		oneTime = true;

		// FindObjectsOfTypeAll also returns inactive objects, so hidden UI is listed too.
		Text[] FindTextObjects = Resources.FindObjectsOfTypeAll (typeof (Text)) as Text[];
	
		foreach (Text FindTextObject in FindTextObjects) {

			// The names of the parent and grandparent, where the Text has them, lead its path.
			Transform parent = FindTextObject.transform.parent;
			// For a Text named Label under Button under Canvas this gives "Canvas > Button >
			// Label"; a Text with no parent gives just its own name.
			string path = (parent == null ? "" : (parent.parent == null ? "" : parent.parent.gameObject.name + " > ") + parent.gameObject.name + " > ") + FindTextObject.gameObject.name;
			if (FindTextObject.GetComponent<UIText> () == null) {
				Debug.Log ("!!!!!!!!!!   NO CHINESE LANGUAGE   !!!!!!!!!! " + path + " = " + FindTextObject.font);
		} else {
				Debug.Log (FindTextObject.font + " = " + path);
		}
		}
	}
}
