using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The narrator's voice lines with subtitles (prefab instantiated by Panel, tag "Dialogue"); chapter
/// is the level, 0 and 12 being level 101's intro and finale.
/// </summary>
public class Dialogue : MonoBehaviour
{
	public Text uiText;

	public void Reference ()
	{
	}

	public void Speak (int chapter, int line, float delay)
	{
	}

	public void SubtitlesOnly (string key, float seconds)
	{
	}
}
