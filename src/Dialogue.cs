using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The narrator's voice lines with subtitles (prefab instantiated by Panel, tag "Dialogue", with the
/// AudioSource that plays them). Chapter is the level: 0 and 12 are level 101's intro and finale, 11
/// the Tunnel. Each chapter's clips are one array on the prefab, indexed by line. A line's subtitle
/// is the text of key "l" + (100 + chapter) + "s" + the line in two digits (chapter 2, line 5:
/// "l102s05"; the intro is "l100s..", the finale "l112s.."), shown while its clip plays. A new line
/// or subtitle stops at once the one waiting or playing. Reference() binds uiText to the scene's Text
/// named "Subtitles".
/// </summary>
public class Dialogue : MonoBehaviour
{
	public Text uiText;

	// Unity serializes no arrays of arrays, hence one array per chapter.
	[SerializeField]
	private AudioClip[] chapter0;
	[SerializeField]
	private AudioClip[] chapter1;
	[SerializeField]
	private AudioClip[] chapter2;
	[SerializeField]
	private AudioClip[] chapter3;
	[SerializeField]
	private AudioClip[] chapter4;
	[SerializeField]
	private AudioClip[] chapter5;
	[SerializeField]
	private AudioClip[] chapter6;
	[SerializeField]
	private AudioClip[] chapter7;
	[SerializeField]
	private AudioClip[] chapter8;
	[SerializeField]
	private AudioClip[] chapter9;
	[SerializeField]
	private AudioClip[] chapter10;
	[SerializeField]
	private AudioClip[] chapter11;
	[SerializeField]
	private AudioClip[] chapter12;

	private AudioClip[][] chapters;

	void Awake ()
	{
		chapters = new AudioClip[][] { chapter0, chapter1, chapter2, chapter3, chapter4, chapter5, chapter6,
			chapter7, chapter8, chapter9, chapter10, chapter11, chapter12 };
	}

	public void Reference ()
	{
		uiText = GameObject.Find ("Subtitles").GetComponent <Text> ();
	}

	public void Speak (int chapter, int line, float delay)
	{
		AudioClip clip = chapters [chapter] [line];
		Say (clip, "l" + (100 + chapter) + "s" + line.ToString ("00"), delay, clip.length);
	}

	public void SubtitlesOnly (string key, float seconds)
	{
		Say (null, key, 0f, seconds);
	}

	private void Say (AudioClip clip, string key, float delay, float seconds)
	{
		// The Tunnel's narrator speaks without calling Reference.
		if (uiText == null)
		{
			Reference ();
		}

		StopAllCoroutines ();
		audio.Stop ();
		uiText.text = string.Empty;
		StartCoroutine (Line (clip, key, delay, seconds));
	}

	/// <summary>
	/// The clip starts with its delay, so it counts as playing while it waits. Waits in game time, so a
	/// pause (time scale 0) holds both the delay and the subtitle.
	/// </summary>
	private IEnumerator Line (AudioClip clip, string key, float delay, float seconds)
	{
		if (clip != null)
		{
			audio.clip = clip;
			audio.PlayDelayed (delay);
		}

		yield return new WaitForSeconds (delay);

		uiText.text = LanguageManager.GetText (key);

		yield return new WaitForSeconds (seconds);

		uiText.text = string.Empty;
	}
}
