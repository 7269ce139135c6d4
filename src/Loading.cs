/*
 * Runs a loading screen that loads the scene named in PlayerPrefs under "Loading" (default
 * "MainMenu") in the background, with activation held back. While it loads, a spinner turns and
 * its image and text fade in and then out. Only when the load has reached 0.9 and the fade-out has
 * finished is the scene allowed to activate. The object survives the scene change, then fades its
 * canvas group away and destroys itself. Timed Invoke calls set the `delay` and `countdown` flags,
 * and Update uses those flags to pick each fade phase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Loading : MonoBehaviour
{
	string levelName;
	float loadingProgress;
	bool countdown;
	bool delay;
	/// <summary>
	/// Seconds between the start of the fade-in (Delay) and the point where the fade-out may begin
	/// (Countdown).
	/// </summary>
	float countdownTime = 0.8f;
	float delayTime;
	AsyncOperation async;
	Text Text;
	Image Image;
	Transform imageTrans;
	CanvasGroup CanvasGroup;
	bool oneTime;
	
	void Start ()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		
		levelName = PlayerPrefs.GetString ("Loading", "MainMenu");
		
		Text = GetComponentInChildren<Text> ();
		Image = GetComponentInChildren<Image> ();
		imageTrans = Image.gameObject.transform;
		CanvasGroup = GetComponentInChildren<CanvasGroup> ();
		
		// Kept across the load so the overlay can fade out over the newly activated scene.
		DontDestroyOnLoad (gameObject);
		
		GameObject GameMusic = GameObject.Find ("GameMusic(Clone)");
		
		if (GameMusic != null) {
			Destroy (GameMusic);
		}
		
		StartCoroutine (LoadNewScene ());
		// `delayTime` keeps its default of 0 here, so Delay runs on the next Invoke pass after
		// Start.
		Invoke ("Delay", delayTime);
	}
	
	void Delay ()
	{
		delay = true;
		Invoke ("Countdown", countdownTime);
	}
	
	void Countdown ()
	{
		countdown = true;
	}
	
	void Update ()
	{
		// The spinner turns 12 degrees clockwise every frame, so its speed depends on frame rate.
		imageTrans.Rotate (0, 0, -12);
		
		if (async != null) {
			loadingProgress = async.progress;
		}
		
		if (!countdown && delay) {
			TurnOnImage ();
		}
		
		// While allowSceneActivation is false, Unity stops progress at 0.9, so 0.9 means "ready to
		// activate". The level-name check stops this fade once the new scene is active.
		if (loadingProgress >= 0.9f && countdown && (Application.loadedLevelName != levelName)) {
			TurnOffImage ();
		}
		
		if (Application.loadedLevelName == levelName) {
			TurnOffBackground ();
		}
	}
	
	IEnumerator LoadNewScene ()
	{
		yield return new WaitForSeconds (0);
		
		async = Application.LoadLevelAsync (levelName);
		async.allowSceneActivation = false;
		
		while (!async.isDone) {
			yield return null;
		}
	}
	
	void TurnOnImage ()
	{
		if (Image.color.a < 1) {
			Color newColor = Image.color;
			// Each step adds 0.02, so going from 0 to 1 takes about 50 frames. The text shares the
			// image's colour.
			newColor.a += 0.02f;
			Image.color = newColor;
			if (Text != null) {
				Text.color = newColor;
			}
		}
	}
	
	void TurnOffImage ()
	{
		if (Image.color.a > 0) {
			Color newColor = Image.color;
			newColor.a -= 0.02f;
			Image.color = newColor;
			if (Text != null) {
				Text.color = newColor;
			}
		} else if (!oneTime) {
			oneTime = true;
			LoadLevel ();
		}
	}
	
	void LoadLevel ()
	{
		async.allowSceneActivation = true;
	}
	
	void TurnOffBackground ()
	{
		// Each step removes 0.06, so going from 1 to 0 takes about 17 frames, after which the
		// object removes itself.
		CanvasGroup.alpha = CanvasGroup.alpha - 0.06f;
		
		if (CanvasGroup.alpha <= 0) {
			Destroy (gameObject);
		}
	}
}
