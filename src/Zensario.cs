/*
 * Shows a persistent splash screen while MainMenu loads in the background with activation held
 * back. After delayTime it fades its image and text in. Once countdownTime has also passed and
 * loading reaches 0.9, it fades them out and releases activation two seconds later. When MainMenu
 * is the loaded level, it fades its CanvasGroup and destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Zensario : MonoBehaviour 
	{
			private string levelName;
			private float loadingProgress;
			
			private float countdownTime = 5;
			private bool countdown;			
			
			private bool delay;
			private float delayTime = 1;
			
			private AsyncOperation async;
			private Text Text;
			private Image Image;
			private CanvasGroup CanvasGroup;
			private bool oneTime;

			private Resolution[] resolutions;
			private int resAmount;
		
			void Start () 
			{
				Screen.lockCursor = true;
				Screen.showCursor = false;
	
		        Text = GetComponentInChildren<Text>();
		      	Image = GetComponentInChildren<Image>();
		        CanvasGroup = GetComponentInChildren<CanvasGroup>();
		        
		        DontDestroyOnLoad(this.gameObject);
		        
		        StartCoroutine(LoadNewScene());
		        
		        Invoke("Delay", delayTime);
			}

		void Resolution ()
		{
			resolutions = Screen.resolutions;
			
			// The loop leaves resAmount at Length - 1: with five resolutions it ends at 4, the
			// last entry, and the screen switches to that in fullscreen unless it is already
			// there.
			for (int i = 0; i < resolutions.Length - 1; i++)
			{
				resAmount ++;
			}
			
			if (Screen.width != resolutions[resAmount].width || Screen.height != resolutions[resAmount].height || !Screen.fullScreen)
			{
				Screen.SetResolution(resolutions[resAmount].width, resolutions[resAmount].height, true);	
			}
			
		}
		
		
		void Delay ()
		{
			delay = true;
			
			Invoke("Countdown", countdownTime);
		}
		
		void Countdown ()
		{
			countdown = true;
		}


			void Update ()
			{
            if (async != null)
            {
            loadingProgress = async.progress;
		  	}
		  	
		  	
		  	if (!countdown && delay)
		  	{
		  	TurnOnImage();
		  	}
		
		  	// Unity holds async progress at 0.9 while allowSceneActivation is false, so 0.9 means
		  	// the scene is ready to activate.
		  	if (loadingProgress >= 0.9f && countdown && Application.loadedLevelName != "MainMenu")
		  	{
		  	TurnOffImage();
		  	}
		  	
		    if (Application.loadedLevelName == "MainMenu")
		  	{
		  	TurnOffBackground();	
		  	}
			}
			
			
			IEnumerator LoadNewScene ()
			{
			yield return new WaitForSeconds (0);
			
			async = Application.LoadLevelAsync("MainMenu");
			
			async.allowSceneActivation = false;
			
			while (!async.isDone)
				{
				yield return null;
				}
			}
			
			
			void TurnOnImage ()
			{
				if(Image.color.a < 1f)
				{
					Color col = Image.color;
					// At 0.02 per frame a full fade takes 50 frames.
					col.a += 0.02f;
					Image.color = col;
					if (Text != null)
					{
					Text.color = col;
					}		
				}
			}
			
			void TurnOffImage ()
			{
				if(Image.color.a > 0f)
				{
					Color col = Image.color;
					col.a -= 0.02f;
					Image.color = col;
					if (Text != null)
					{
					Text.color = col;
					}		
				}
				
				else if (!oneTime)
				{
					// oneTime makes sure activation is scheduled only once after the fade reaches
					// zero.
					oneTime = true;
					
					Invoke("LoadLevel", 2);
				}
			}
			
			void LoadLevel ()
			{
				async.allowSceneActivation = true;
			}
			
			void TurnOffBackground()
			{
					// At 0.06 per frame the background is gone in about 17 frames, and then the
					// object destroys itself.
					CanvasGroup.alpha = CanvasGroup.alpha - 0.06f;
			
					if (CanvasGroup.alpha <= 0)
					{
					Destroy(gameObject);	
					}
			}
}
