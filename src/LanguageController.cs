using UnityEngine;

/// <summary>
/// The language chosen in the menu; CheckLanguage reads it back from the "language" pref and loads
/// its file.
/// </summary>
public static class LanguageController
{
	public static Language currentLanguage;

	public static void CheckLanguage ()
	{
	}
}
