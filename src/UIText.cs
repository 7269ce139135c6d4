/*
 * Localizes a UI Text. Unless `fontOnly` is set, Start treats the current text as a key and
 * replaces it with the translation followed by `additionalText`. Every frame, the font switches to
 * built-in Arial for Chinese and back to the original font for any other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour
{
    public bool fontOnly;
    public string additionalText;
    [HideInInspector]
    
	public string key;
    Text uiText;
    Font defaultFont;
    string currentLanguage;
    string currentFont;

    void Start () {     
        uiText = GetComponent<Text> ();
		
        defaultFont = uiText.font;
		
		if (!fontOnly) {
			LanguageControl ();
		}
		
        FontControl ();
    }
	
	void Update ()
	{
		FontControl ();
	}

    void LanguageControl ()
    {
        // The key is kept so that MainMenuController can translate this text again after a
        // language change.
        key = uiText.text;
        LanguageManager.LoadLanguageFile (LanguageController.currentLanguage);
        uiText.text = LanguageManager.GetText (key) + additionalText;
    }
	
	void FontControl ()
    {
        currentLanguage = LanguageManager.CurrentLanguage.ToString ();
        currentFont = uiText.font.ToString ();
        
        if (currentLanguage == "Chinese") {
            // Compares against Object.ToString's "name (type)" form, so the font is reassigned
            // only when it isn't Arial already.
            if (currentFont != "Arial (UnityEngine.Font)") {
                uiText.font = Resources.GetBuiltinResource<Font> ("Arial.ttf");
            }
        } else {
            if (uiText.font != defaultFont) {
                uiText.font = defaultFont;
            }
        }
    }
}
