/*
 * Draws an immediate-mode pause overlay. A corner button toggles both the paused flag and the
 * overlay, and Update holds timeScale at 0 while paused. The overlay offers restart, loading the
 * levelChapter scene, and resume. Awake computes Zoom before any drawing, and every rectangle is
 * scaled by it. The language comes from PlayerPrefs.
 */
using UnityEngine;

public class PanelIntro : MonoBehaviour
{
	[SerializeField]
	private GUISkin customSkin;
	
	[SerializeField]
	private string levelChapter;
	
	[SerializeField]
	private GameObject gameMenuBg;
	
	private bool guiShow = false;
	private bool paused = false;
	
	[HideInInspector]
	public float Zoom;
	
	[HideInInspector]
	public Language myLanguage;

	void Awake()
	{
		Scale();
		CheckLanguage();
	}
	
	void Start()
	{
		LanguageManager.LoadLanguageFile(myLanguage);
	}

	void Update()
	{
		if(paused == true)
		{
			Time.timeScale = 0f;
		}else {
			Time.timeScale = 1f;
		}
	}

	public void OnGUI()
	{
		GUI.skin = customSkin;

		GUI.depth = 1;
		
		// Screen.width * 1 / 96 is integer division before the float Zoom multiply, so a width of
		// 1920 gives 20 * Zoom.
		if (GUI.Button(new Rect(Screen.width * 1 /96 * Zoom, 4 * Zoom, 74 * Zoom, 74 * Zoom), "", "ButtonPaused"))
		{
			audio.Play();
			paused = !paused;
			guiShow = !guiShow;
		}
			
		if (guiShow)
		{
			GUI.Label(new Rect(Screen.width / 2 - 150 * Zoom, Screen.height / 2 - 80 * Zoom, 300 * Zoom, 100 * Zoom), LanguageManager.GetText("paused"), "MainText");
			GUI.Label(new Rect(Screen.width / 2 - 160 * Zoom, Screen.height / 2 - 20 * Zoom, 320 * Zoom, 100 * Zoom), LanguageManager.GetText("gamePaused"), "SecondaryText");
			
			if (GUI.Button(new Rect(Screen.width / 2 - 260 * Zoom, Screen.height / 2 + 180 * Zoom, 120 * Zoom, 120 * Zoom), "", "GameMenuButtonRestart"))
			{
				audio.Play();
				Application.LoadLevel(Application.loadedLevel);
			}

			if (GUI.Button(new Rect(Screen.width / 2 - 60 * Zoom, Screen.height / 2 + 180 * Zoom, 120 * Zoom, 120 * Zoom), "", "GameMenuButtonMainMenu"))
			{
				audio.Play();
				// paused is cleared before the chapter scene loads.
				if(paused == true)
				{
					paused = !paused;
				}
				Application.LoadLevel(levelChapter);
			}

			if (GUI.Button(new Rect(Screen.width / 2 + 140 * Zoom, Screen.height / 2 + 180 * Zoom, 120 * Zoom, 120 * Zoom), "", "GameMenuButtonNext"))
			{
				audio.Play();
				paused = !paused;
				guiShow = !guiShow;
			}
		}
	}
	
	private void Scale()
	{
		// Example: 1280x720 sums to 2000, so proporcion is 1 and Zoom is 1.0. 800x600 gives 1400 /
		// 2000, so Zoom is 0.7. The cap keeps Zoom at 1 or below.
		float differenceScreen = Screen.width + Screen.height;
		
		if(differenceScreen > 2000f)
		{
			differenceScreen = 2000f;
		}
		
		float proporcion = differenceScreen / 2000f;
		
		Zoom = Mathf.Round(proporcion * 10f) / 10f;
	}
	
	private void CheckLanguage()
	{
		// Only the exact string "Russian" selects Russian; a missing or any other value falls back
		// to English.
		if(PlayerPrefs.GetString("language") == "English")
		{
			myLanguage = Language.English;
		}else if(PlayerPrefs.GetString("language") == "Russian")
		{
			myLanguage = Language.Russian;
		}else{
			myLanguage = Language.English;
		}
		
		LanguageManager.LoadLanguageFile(myLanguage);
	}
}
