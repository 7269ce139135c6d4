using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the text table of one language, loaded from the game's resources, and looks keys up in it.
/// Each language is one file, Resources/Languages/&lt;Language&gt;.txt, of "key=text" lines.
/// </summary>
public static class LanguageManager
{
	public static Language CurrentLanguage { get; private set; }

	static Dictionary<string, string> texts = new Dictionary<string, string> ();

	public static void LoadLanguageFile (Language language)
	{
		TextAsset file = Resources.Load<TextAsset> ("Languages/" + language);
		texts = new Dictionary<string, string> ();
		
		foreach (string line in file.text.Split ('\n')) {
			// The text runs from the first '=' to the end of the line.
			int split = line.IndexOf ('=');
			if (split > 0) {
				texts [line.Substring (0, split)] = line.Substring (split + 1).TrimEnd ('\r');
			}
		}
		
		CurrentLanguage = language;
	}

	/// <summary>
	/// The key's text in the loaded language; a key the file lacks is returned as it is.
	/// </summary>
	public static string GetText (string key)
	{
		string text;
		return texts.TryGetValue (key, out text) ? text : key;
	}
}
