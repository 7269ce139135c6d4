/*
 * Keeps one music player alive across scenes, fading to a clip requested through ChangeMusic and
 * lowering the pitch while the player is ghosting. Each frame, Update fades the volume down, swaps
 * in the new clip, fades back up to 0.8, then checks the ghost state.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour {
	public AudioClip newAudioClip;
	public AudioClip mainMenu;
	public AudioClip intro;
	public AudioClip levels;
	private GhostButton GhostButton;
	
	public float speed = 1f;
	
	// MUSIC SINGLETON
	private static GameMusic instance = null;
	public static GameMusic Instance {
		
		get { return instance; }	
	}
	
	void Start () {
		// A second copy destroys itself, so the first one to start keeps playing.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this; 
		}
		
		DontDestroyOnLoad(gameObject);

		//finding the player to test if player is ghosting
		if (GameObject.FindGameObjectWithTag("Panel") != null) {
						// Without a Panel here, Update looks for it in each level.
						GhostButton = GameObject.FindGameObjectWithTag ("Panel").GetComponent<Panel> ().player1.GetComponent<GhostButton> ();
				}

		audio.volume = 0.8f;
	}
	

	/// <summary>
	/// Speed is the volume step per frame for both the fade-out and the fade-in; the clip itself
	/// changes in Update.
	/// </summary>
	public void ChangeMusic (AudioClip ac, float s) {
		newAudioClip = ac;
		speed = s;
	}

	
	void Update () {
		if(newAudioClip != null){
			// With speed 0.1, the volume falls from 0.8 in steps until it is about 0.2, and then
			// the clip is swapped.
			if(audio.volume > speed * 2f){
				audio.volume -= speed;
			}
			else{
				audio.clip = newAudioClip;
				audio.Play();
				newAudioClip = null;
			}
		}

		if(newAudioClip == null && audio.volume < 0.8f){
			audio.volume += speed;
		}
		
		if (GhostButton == null && GameObject.FindGameObjectWithTag("Panel") != null) {
			GhostButton = GameObject.FindGameObjectWithTag ("Panel").GetComponent<Panel> ().player1.GetComponent<GhostButton> ();
		}
		if (GhostButton != null) {
			GhostSoundEffect();
		}
	}
	
	
	void GhostSoundEffect(){
		if (GhostButton.ghost && audio.pitch != 0.96f) {
			audio.pitch = 0.96f;	
		} 
		else if (!GhostButton.ghost && audio.pitch != 1f) {
			audio.pitch = 1.0f;	
		}
	}
}
