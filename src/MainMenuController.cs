/*
 * Drives the main menu, which switches panels through the ToPlay and ToPlayBack coroutines. Each
 * switch plays an Animator trigger, moves the logo and blocks UI navigation for one second. Start
 * branches on the "MainMenuType" preference: 0 gives the normal menu with a puppet, and 1 goes
 * straight to a final panel that shows a press prompt after 8 seconds. Start then resets that
 * preference to 0. The options panel reads and writes the screen resolution, fullscreen, volume,
 * music, effects level and language. Level101 is loaded asynchronously from here, while every
 * other level goes through the "Loading" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    GameObject uiMainPanel;
    [SerializeField]
    GameObject uiPlayPanel;
    [SerializeField]
    GameObject uiOperationPanel;
    [SerializeField]
    GameObject uiOptionsPanel;
    [SerializeField]
    GameObject uiExitPanel;

    [SerializeField]
    Animator Animator;

    [SerializeField]
    Transform logo;

    [SerializeField]
    Button uiPlay;
    [SerializeField]
    Button uiLevel1;
    [SerializeField]
    Button uiExit;
    [SerializeField]
    Button uiExitPanelNo;
    [SerializeField]
    Button uiOperationPanelBack;
    [SerializeField]
    Button uiOptions;
    [SerializeField]
    Button uiOptionsPanelSet;

    [SerializeField]
    Text uiResolutionText;
    [SerializeField]
    Text uiEffectsText;
    [SerializeField]
    Text uiOptionsBackText;

    [SerializeField]
    Slider uiLanguageSlider;
    [SerializeField]
    Slider uiResolutionSlider;
    [SerializeField]
    Slider uiEffectsSlider;
    [SerializeField]
    GameObject uiFullscreenCheckmark;
    [SerializeField]
    GameObject uiMusicCheckmark;
    [SerializeField]
    Slider uiVolume;

    [SerializeField]
    EventSystem eventSystem;

    [SerializeField]
    GameObject uiFinalPanel;
    [SerializeField]
    GameObject uiFinalPanelPress;
    bool uiFinalPanelPressed;

    /// <summary>
    /// `resolutions` caches Screen.resolutions, and `resSelected` and `resCurrent` are indexes into
    /// it. `resAmount` becomes the highest slider index.
    /// </summary>
    Resolution[] resolutions;
    int resAmount;
    int resSelected;
    int resCurrent;

    [SerializeField]
    AudioClip buttonPress;

    [SerializeField]
    Sprite demoGlassGrey;
    SpriteState demoGlass;

    [SerializeField]
    Button[] levels;
    [SerializeField]
    Text[] levelsText;
    [SerializeField]
    Image[] levelsImage;

    Language currentLanguage;

    AsyncOperation async;

    [SerializeField]
    GameObject puppet;

    float countdownTime;

    void Start ()
    {
        Screen.lockCursor = true;
		Screen.showCursor = false;
		
        resolutions = Screen.resolutions;
        
		// The loop runs Length−1 times, so 5 resolutions give resAmount 4 and a slider range of 0
		// to 4.
		for (int i = 0; i < resolutions.Length - 1; i++) {
            resAmount++;
        }
        
		uiResolutionSlider.maxValue = resAmount;
        
		if (PlayerPrefs.GetInt ("MainMenuType", 0) == 0) {
            Invoke ("PreventFirstClick", 0.1f);
            // A puppet is created only if none exists under either name. One can still be present
            // because LoadLevel marks it DontDestroyOnLoad.
            if ((GameObject.Find ("Puppet") == null) && (GameObject.Find ("Puppet(Clone)") == null)) {
                Instantiate (puppet, new Vector2 (0, 0), Quaternion.identity);
            }
        } else if (PlayerPrefs.GetInt ("MainMenuType", 0) == 1) {
            // Returning in mode 1: the tagged puppet is recentred, the main panel is skipped and
            // the final panel opens without selecting a button.
            GameObject.FindGameObjectWithTag ("Puppet").transform.position = Vector3.zero;
            uiMainPanel.SetActive (false);
            StartCoroutine (ToPlay (null, uiFinalPanel));
            Invoke ("FinalPanelPress", 8.0f);
        }
        
		// Keeps the highlighted and pressed sprites of `levels[1]` but swaps in the grey sprite
		// for the disabled state. CheckLevelButtons assigns it to levels that are locked in the
		// demo.
		demoGlass = new SpriteState ();
        demoGlass.highlightedSprite = levels [1].spriteState.highlightedSprite;
        demoGlass.pressedSprite = levels [1].spriteState.pressedSprite;
        demoGlass.disabledSprite = demoGlassGrey;
        
		PlayerPrefs.SetInt ("MainMenuType", 0);
        PlayerPrefs.SetInt ("Level105Dialogue", 0);
        PlayerPrefs.SetInt ("Level110EvenCircle", 0);
    }

	bool oneTime;

	void OnApplicationFocus()
	{	
		// runInBackground is switched off on the first focus callback only.
		if (!oneTime) {
			oneTime = true;		
			Application.runInBackground = false;
		}
	}
	
    void PreventFirstClick ()
    {
        eventSystem.SetSelectedGameObject (uiPlay.gameObject, new BaseEventData (eventSystem));
        uiPlay.OnSelect (new BaseEventData (eventSystem));
        uiPlay.gameObject.SetActive (true);
    }

    void FinalPanelPress ()
    {
        uiFinalPanelPress.SetActive (true);
    }

	/// <summary>
	/// `velocity` is the running state that SmoothDamp carries between frames. Both logo targets
	/// share it, so a change of target continues from the current motion.
	/// </summary>
	Vector3 velocity = Vector3.zero;
	float dampTime = 0.6f;
    bool logoDown;
    
	void Update ()
    {
        // The logo eases to y 21 while the main panel is shown and to y 28 while a sub-panel is
        // open. Its speed is capped at 10 units per second.
        if (!logoDown) {
            logo.position = Vector3.SmoothDamp (logo.position, new Vector2 (0, 21), ref velocity, dampTime, 10f);
        } else {
            logo.position = Vector3.SmoothDamp (logo.position, new Vector2 (0, 28), ref velocity, dampTime, 10f);
        }
        
		FinalPanelPressed ();

		SetOrBack ();

        // `async` is set only once the Level101 load has started. Activation then waits for at
        // least 8 seconds of accumulated time and for progress to reach 0.9.
        if (async != null) {
            countdownTime += Time.deltaTime;
            
			if (countdownTime > 8.0f && (async.progress >= 0.9f)) {
                async.allowSceneActivation = true;
            }
        }
    }

    void FinalPanelPressed ()
    {
        // The `uiFinalPanelPressed` latch means only the first key press after the prompt appears
        // plays the attached AudioSource and returns to the main panel.
        if (!uiFinalPanelPressed && uiFinalPanelPress.activeSelf && Input.anyKeyDown) {
            uiFinalPanelPressed = true;
            audio.Play ();
            
			uiPlay.gameObject.SetActive (true);
            StartCoroutine (ToPlayBack (uiFinalPanel));
        }
    }

	void SetOrBack ()
	{
		// Runs every frame. The options button reads "set" when the selected resolution differs
		// from the current screen, which is exactly when OptionsPanelSet would apply it, and
		// "back" otherwise.
		if (resolutions [resSelected].width != Screen.width || resolutions [resSelected].height != Screen.height) {
			uiOptionsBackText.text = LanguageManager.GetText ("set");
		} else {
			uiOptionsBackText.text = LanguageManager.GetText ("back");
		}
	}

    public void Play ()
    {
        CheckLevelButtons ();
        StartCoroutine (ToPlay (uiLevel1, uiPlayPanel));
    }

    public void PlayPanelBack ()
    {
        StartCoroutine (ToPlayBack (uiPlayPanel));
    }

    void CheckLevelButtons ()
    {
        // Reads scores from the keys "Level101" to "Level111" (i=3 gives "Level103"). A score of
        // at least 50 unlocks button i+1 before that button is checked in the next pass, so a
        // single loop cascades unlocks. Unlocking stops at i<11 in the full game and at i<4 in the
        // demo.
        for (int i = 1; i < 12; i++) {
            int levelPercentage = PlayerPrefs.GetInt ("Level1" + i.ToString ("00"), 0);
            
			if ((!DevSettings.demo && i < 11 && levelPercentage >= 50) || (DevSettings.demo && i < 4 && levelPercentage >= 50)) {
                levels [i + 1].interactable = true;
            }
            
			if (levels [i].interactable) {
                levelsText [i].enabled = true;
                levelsText [i].text = levelPercentage.ToString () + "%";
                // Level 11 shows "COMPLETED" instead of a percentage once it reaches 50.
                if (i > 10 && levelPercentage >= 50) {
                    levelsText [i].text = "COMPLETED";
                }
                levelsImage [i].enabled = true;
            }
            
			// In the demo, levels above 4 get the grey disabled sprite and a centred "notInDemo"
			// label.
			if (DevSettings.demo && i > 4) {
                levels [i].spriteState = demoGlass;
                levelsText [i].enabled = true;
                levelsText [i].text = LanguageManager.GetText ("notInDemo");
                levelsText [i].rectTransform.localPosition = Vector3.zero;
            }
        }
    }

    public void LoadLevel (string levelName)
    {
        // Level101 loads in place, and only if it can be streamed. Navigation stops, the puppet is
        // kept across the load and shows its quote after 1.2 s, and activation is gated in Update.
        // Other levels store their name for the Loading scene to read.
        if (levelName == "Level101") {
            if (Application.CanStreamedLevelBeLoaded ("Level101")) {
                eventSystem.sendNavigationEvents = false;
                
				Animator.SetTrigger ("toNull");
                PlayerPrefs.SetInt ("Level101Type", 0);
                DontDestroyOnLoad (GameObject.FindGameObjectWithTag ("Puppet"));
                GameObject.FindGameObjectWithTag ("Puppet").GetComponent<Puppet> ().Invoke ("ShowQuote", 1.2f);
                StartCoroutine (LoadNewScene ());
            }
        } else {
            PlayerPrefs.SetString ("Loading", levelName);
            Application.LoadLevel ("Loading");
        }
    }

    IEnumerator LoadNewScene ()
    {
        // Yields once before starting the load.
        yield return new WaitForSeconds (0);
        
		async = Application.LoadLevelAsync("Level101");
        async.allowSceneActivation = false;
        
		// Keeps the coroutine alive until activation, which Update releases.
		while (!async.isDone) {
            yield return null;
        }
    }

    public void Operation ()
    {
        StartCoroutine (ToPlay (uiOperationPanelBack, uiOperationPanel));
    }

    public void OperationPanelBack ()
    {
        StartCoroutine (ToPlayBack (uiOperationPanel));
    }

    public void Options ()
    {
        // `resCurrent` ends at the last index that matches the current screen size. If no index
        // matches, it keeps its previous value (0 at first).
        for (int i = 0; i < resolutions.Length; i++) {
            if (resolutions [i].width == Screen.width && resolutions [i].height == Screen.height) {
                resCurrent = i;
            }
        }
       
		uiResolutionSlider.value = resCurrent;
        uiResolutionText.text = resolutions [resCurrent].width + "x" + resolutions [resCurrent].height;
        
		// A snapshot of the language, so OptionsPanelSet can tell whether it changed while the
		// panel was open.
		currentLanguage = LanguageController.currentLanguage;
        SetLanguageSlider ();
        SetEffectsSlider ();
		
        uiFullscreenCheckmark.SetActive (Screen.fullScreen);
        
		// A volume of 0–1 maps to a slider of 0–10, so 0.5 becomes 5.
		uiVolume.value = AudioListener.volume * 10;
        
		uiMusicCheckmark.SetActive (!GameMusicChange.blockMusic);
        
		StartCoroutine (ToPlay (uiOptionsPanelSet, uiOptionsPanel));
    }

    public void OptionsPanelSet ()
    {
        if (currentLanguage != LanguageController.currentLanguage) {
            // A language change reloads the current scene so that every text is refreshed. The
            // resolution below is still applied in either case, keeping the fullscreen state.
            Application.LoadLevel (Application.loadedLevel);
        } else {
            StartCoroutine (ToPlayBack (uiOptionsPanel));
        }
        
		if (resolutions [resSelected].width != Screen.width || resolutions [resSelected].height != Screen.height) {
            Screen.SetResolution (resolutions [resSelected].width, resolutions [resSelected].height, Screen.fullScreen);
        }
    }

    public void LanguageSlider ()
    {
        int value = (int)uiLanguageSlider.value;
        
		// Slider values 1 to 12 each map to one language, which is stored both in PlayerPrefs and
		// in LanguageController. Any other value leaves the language unchanged, but the file below
		// is reloaded anyway.
		if (value == 1) {
            PlayerPrefs.SetString ("language", "English");
            LanguageController.currentLanguage = Language.English;

		} else if (value == 2) {
            PlayerPrefs.SetString ("language", "Russian");
            LanguageController.currentLanguage = Language.Russian;
            
		} else if (value == 3) {
            PlayerPrefs.SetString ("language", "German");
            LanguageController.currentLanguage = Language.German;
            
		} else if (value == 4) {
            PlayerPrefs.SetString ("language", "Portuguese");
            LanguageController.currentLanguage = Language.Portuguese;
			
		} else if (value == 5) {
            PlayerPrefs.SetString ("language", "French");
            LanguageController.currentLanguage = Language.French;
            
		} else if (value == 6) {
            PlayerPrefs.SetString ("language", "Dutch");
            LanguageController.currentLanguage = Language.Dutch;
			
		} else if (value == 7) {
            PlayerPrefs.SetString ("language", "Chinese");
            LanguageController.currentLanguage = Language.Chinese;
			
		} else if (value == 8) {
            PlayerPrefs.SetString ("language", "Polish");
            LanguageController.currentLanguage = Language.Polish;

		} else if (value == 9) {
            PlayerPrefs.SetString ("language", "Swedish");
            LanguageController.currentLanguage = Language.Swedish;

		} else if (value == 10) {
            PlayerPrefs.SetString ("language", "Spanish");
            LanguageController.currentLanguage = Language.Spanish;
			
		} else if (value == 11) {
            PlayerPrefs.SetString ("language", "Turkish");
            LanguageController.currentLanguage = Language.Turkish;
            
		} else if (value == 12) {
            PlayerPrefs.SetString ("language", "Ukrainian");
            LanguageController.currentLanguage = Language.Ukrainian;
		}
		
        LanguageManager.LoadLanguageFile (LanguageController.currentLanguage);
        Text[] texts = uiOptionsPanel.GetComponentsInChildren<Text> ();
        
		foreach (Text text in texts) {
            // Re-translates every options text whose UIText holds a key, using the key that UIText
            // saved from its original text.
            if ((text.GetComponent<UIText> () != null) && !text.GetComponent<UIText> ().fontOnly) {
                text.text = LanguageManager.GetText (text.GetComponent<UIText> ().key);
            }
        }
        
		// The click sound plays only while the slider is active in the hierarchy.
		if (uiLanguageSlider.gameObject.activeInHierarchy) {
            AudioSource.PlayClipAtPoint (buttonPress, transform.position);
        }
        
		SetEffectsSlider ();
    }

    void SetLanguageSlider ()
    {
        // This is the inverse of LanguageSlider's mapping. A missing or unknown value falls back
        // to 1, which is English.
        string loadLanguage = PlayerPrefs.GetString ("language");
        
		if (loadLanguage == "English") {
            uiLanguageSlider.value = 1;

		} else if (loadLanguage == "Russian") {
            uiLanguageSlider.value = 2;
            
		} else if (loadLanguage == "German") {
            uiLanguageSlider.value = 3;
            
		} else if (loadLanguage == "Portuguese") {
            uiLanguageSlider.value = 4;
			
		} else if (loadLanguage == "French") {
            uiLanguageSlider.value = 5;
            
		} else if (loadLanguage == "Dutch") {
            uiLanguageSlider.value = 6;
			
		} else if (loadLanguage == "Chinese") {
            uiLanguageSlider.value = 7;
			
		} else if (loadLanguage == "Polish") {
            uiLanguageSlider.value = 8;

		} else if (loadLanguage == "Swedish") {
            uiLanguageSlider.value = 9;

		} else if (loadLanguage == "Spanish") {
            uiLanguageSlider.value = 10;
			
		} else if (loadLanguage == "Turkish") {
            uiLanguageSlider.value = 11;
            
		} else if (loadLanguage == "Ukrainian") {
            uiLanguageSlider.value = 12;
		} else {
            uiLanguageSlider.value = 1;
        }
    }

    public void ResolutionSlider ()
    {
        // The slider value is truncated to an index into `resolutions`. It is only applied when
        // OptionsPanelSet runs.
        resSelected = (int)uiResolutionSlider.value;
        uiResolutionText.text = resolutions [resSelected].width + "x" + resolutions [resSelected].height;
        
		if (uiResolutionText.gameObject.activeInHierarchy) {
            AudioSource.PlayClipAtPoint (buttonPress, transform.position);
        }
    }

    public void EffectsSlider ()
    {
        PlayerPrefs.SetInt ("Effects", (int)uiEffectsSlider.value);
        
		SetEffectsSlider ();
        
		if (uiEffectsText.gameObject.activeInHierarchy) {
            AudioSource.PlayClipAtPoint (buttonPress, transform.position);
        }
    }

    void SetEffectsSlider ()
    {
        // Effects level read from PlayerPrefs with a default of 2: 0 is low, 1 is medium and any
        // other value is high. EffectsSlider saves first and then comes back through here.
        uiEffectsSlider.value = PlayerPrefs.GetInt ("Effects", 2);
        
		if (uiEffectsSlider.value == 0) {
            uiEffectsText.text = LanguageManager.GetText ("low");
		} else if (uiEffectsSlider.value == 1) {
            uiEffectsText.text = LanguageManager.GetText ("medium");
		} else {
            uiEffectsText.text = LanguageManager.GetText ("high");
        }
    }

    public void Fullscreen ()
    {
        // The checkmark is set to the new state before the toggle, so both end up matching.
        uiFullscreenCheckmark.SetActive (!Screen.fullScreen);
        Screen.fullScreen = !Screen.fullScreen;
    }

    public void Volume ()
    {
        // Slider values 0–10 become a volume of 0–1, so 7 gives 0.7.
        AudioListener.volume = uiVolume.value / 10;
        
		if (uiVolume.gameObject.activeInHierarchy) {
            AudioSource.PlayClipAtPoint (buttonPress, transform.position);
        }
    }

    public void Music ()
    {
        // Toggles the shared music-block flag, then stops or resumes the AudioSource on the music
        // object to match.
        GameMusicChange.blockMusic = !GameMusicChange.blockMusic;
        uiMusicCheckmark.SetActive (!GameMusicChange.blockMusic);
        
		if (GameMusicChange.blockMusic) {
            GameObject.Find ("GameMusic(Clone)").GetComponent<AudioSource> ().Stop ();
		} else {
            GameObject.Find ("GameMusic(Clone)").GetComponent<AudioSource> ().Play ();
        }
    }

    public void Exit ()
    {
        StartCoroutine (ToPlay (uiExitPanelNo, uiExitPanel));
    }

    public void ExitPanelNo ()
    {
        StartCoroutine (ToPlayBack (uiExitPanel));
    }

    public void ExitPanelYes ()
    {
        Application.Quit ();
    }

    IEnumerator ToPlay (Button selectButton, GameObject turnOnPanel)
    {
        // Navigation stays off for the one-second animation so input can't move the selection
        // mid-transition. A null `selectButton` skips the selection step.
        eventSystem.sendNavigationEvents = false;       

		logoDown = true;
		Animator.SetTrigger ("toPlay");
        
		if (selectButton != null) {
            eventSystem.SetSelectedGameObject (selectButton.gameObject, new BaseEventData (eventSystem));
            selectButton.OnSelect (new BaseEventData (eventSystem));
        }
        
		turnOnPanel.SetActive (true);
        
		yield return new WaitForSeconds (1);

		// The main panel is hidden only after the wait, so it stays visible while the transition
		// plays.
		uiMainPanel.SetActive (false);
        eventSystem.sendNavigationEvents = true;        
    }

    IEnumerator ToPlayBack (GameObject turnOffPanel)
    {
        eventSystem.sendNavigationEvents = false;
        logoDown = false;
		Animator.SetTrigger ("toPlayBack");
        // Play is reselected and the main panel is shown at once, and the panel being closed is
        // hidden after one second.
        eventSystem.SetSelectedGameObject (uiPlay.gameObject, new BaseEventData (eventSystem));
        uiPlay.OnSelect (new BaseEventData (eventSystem));
		uiMainPanel.SetActive (true);
        yield return new WaitForSeconds (1);
        turnOffPanel.SetActive (false);
        eventSystem.sendNavigationEvents = true;
    }
}
