using UnityEngine;

/// <summary>
/// Holds the text table of one language, loaded from the game's resources, and looks keys up in it.
/// </summary>
public static class LanguageManager
{
	public static Language CurrentLanguage { get; private set; }

	public static void LoadLanguageFile (Language language)
	{
	}

	public static string GetText (string key)
	{
		return key;
	}
}
