using UnityEngine;

/// <summary>
/// The language chosen in the menu; CheckLanguage reads it back from the "language" pref and loads
/// its file.
/// </summary>
public static class LanguageController
{
	public static Language currentLanguage;

	// The first use reads the saved language, so the menu's labels show it from the start.
	static LanguageController ()
	{
		CheckLanguage ();
	}

	public static void CheckLanguage ()
	{
		// The pref holds the name MainMenuController writes ("English", "Russian", ...); unset or
		// unknown is English.
		string saved = PlayerPrefs.GetString ("language");
		currentLanguage = Language.English;
		
		foreach (Language language in System.Enum.GetValues (typeof (Language))) {
			if (language.ToString () == saved) {
				currentLanguage = language;
			}
		}
		
		LanguageManager.LoadLanguageFile (currentLanguage);
	}
}
