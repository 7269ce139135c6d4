/*
 * Runs a scripted lift sequence from Update: each frame it compares the platform's local height
 * with the lift's limits and moves through one-way flags (introFinished, platformUsed, insidePipe,
 * jokeStep, finalStep) that only ever switch on. Timed steps are chained with Invoke, so each
 * stage schedules the next one. After the platform reaches its raised top a second time, a puppet
 * is spawned, camera following is switched off, and FinalUpdate damps the camera up to y 50.5 and
 * then loads the MainMenu scene. Start caches the platform transform, its Sound2D, player1 and the
 * camera, and every later step uses them.
 */
using UnityEngine;

public class Level101Controller3 : MonoBehaviour {
	
	[SerializeField]
	private Buttons Buttons;
	
	[SerializeField]
	private Lift platform;
	private Sound2D platformSound2D;
	
	[SerializeField]
	private GameObject sides;
	
	[SerializeField]
	private Hatch0 Hatch0;
	
	[SerializeField]
	private Hatch Hatch1;
	
	[SerializeField]
	private RuntimeAnimatorController animatorController;
	
	[SerializeField]
	private GameObject puppet;
	
	[SerializeField]
	private Leaf Leaf;
	
	[SerializeField]
	private SpriteRenderer[] LeafSprites;
	
	private bool introFinished;
	
	[HideInInspector]
	public bool platformUsed;
	
	[HideInInspector]
	public bool insidePipe;
	private bool jokeStep;
	
	[HideInInspector]
	public bool finalStep;
	private bool cameraMove;
	private float cameraMoveSpeed;
	private Vector3 velocity = Vector3.zero;
	private float dampTime = 0.8f;
	private Transform platformTrs;
	private Transform player1;
	private Transform mainCamera;
	private LensFlare LensFlare;
	
	void Start () {
		
		platformTrs = platform.transform;
		platformSound2D = platform.GetComponent<Sound2D>();
		
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
	}
	
	void Update () {
		
		if(!introFinished) {
			// The intro ends only when localPosition.y equals minDistance exactly, so the intro
			// waits until the lift stops on that exact value.
			if(platformTrs.localPosition.y == platform.minDistance) {
				introFinished = true;
				platform.Speed = 0.5f;
				// Raising maxDistance to 36 lets the next ride climb into the pipe. Hatch0 is used
				// only if its own lift sits at its minDistance.
				platform.maxDistance = 36f;
				if(Hatch0.Lift.transform.localPosition.y == Hatch0.Lift.minDistance) {
					Hatch0.Use();
				}
			}
		}
		// platformUsed latches on the first movement after the intro, so OpenHatch1 is scheduled
		// only once, 2 s later.
		if(!platformUsed && introFinished && platform.liftMoving) {
			platformUsed = true;
			Invoke("OpenHatch1", 2f);
		}
		if(introFinished)
			InsidePipe();
		// While in the pipe and before the joke step, speed rises by 0.01 per frame until it
		// passes 0.59 and volume drops by 0.01 per frame to about 0.4. Starting from 0.5, the
		// speed needs about 10 frames.
		if(insidePipe && !jokeStep && platform.Speed < 0.59f)
			platform.Speed += 0.01f;
		if(insidePipe && !jokeStep && platformSound2D.maxVolume > 0.4f)
			platformSound2D.maxVolume -= 0.01f;
		// PipeMode is called every frame but acts only once, because it deactivates sides and
		// later frames see them inactive.
		PipeMode();
		if(!jokeStep && insidePipe) {
			// The first arrival at maxDistance 36 starts Joke. Joke sets the limits to 36–38.6, so
			// the arrival tested at 93 is at 38.6.
			if(platformTrs.transform.localPosition.y == platform.maxDistance) {
				jokeStep = true;
				Joke();
			}
		}
		if(!finalStep && jokeStep) {
			if(platformTrs.transform.localPosition.y == platform.maxDistance) {
				Final();
				finalStep = true;
			}
		}
		if(finalStep)
			FinalUpdate();
	}
	
	void OpenHatch1 () {
		Hatch1.Use();
	}
	
	void InsidePipe () {
		if(!insidePipe) {
			// Above local y 7 and moving up, the player must be within x ±0.6 and above the
			// platform. Otherwise platform.Use is called instead of entering the pipe.
			if(platformTrs.localPosition.y > 7 && platform.direction > 0) {
				if(player1.position.x > -0.6f && player1.position.x < 0.6f && player1.position.y > platformTrs.position.y)
					insidePipe = true;
				else
					platform.Use();
			}
		}
	}
	
	void PipeMode () {
		if(insidePipe && sides.activeSelf) {
			sides.SetActive(false);
			for(int i = 0; i < LeafSprites.Length; i++)
				LeafSprites[i].sortingLayerName = "Default";
			player1.GetComponent<GhostButton>().enabled = false;
			if(GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player2.activeSelf)
				player1.GetComponent<GhostButton>().UseGhostButton();
			mainCamera.GetComponent<CameraFollow>().shakesAllowed = false;
			mainCamera.GetComponent<CameraFollow>().shakeVector = Vector3.zero;
			// The intro music is requested 14 s after the pipe starts.
			Invoke("MusicToIntro", 14f);
		}
	}
	
	void MusicToIntro () {
		GameMusic GameMusic = GameObject.Find("GameMusic(Clone)").GetComponent<GameMusic>();
		GameMusic.ChangeMusic(GameMusic.intro, 0.002f);
	}
	
	void Joke () {
		platform.minDistance = 36f;
		platform.maxDistance = 38.6f;
		platform.Speed = 0.5f;
		// Joke1 runs 1 s later, Joke2 11 s after that, and Joke3 5.6 s after that: 17.6 s in all
		// before the platform is sent on to 38.6.
		Invoke("Joke1", 1f);
	}
	
	void Joke1 () {
		Hatch0.Lift.Speed = 3.6f;
		Hatch0.Use();
		Invoke("Joke2", 11f);
	}
	
	void Joke2 () {
		Hatch0.Lift.Speed = 0.6f;
		Hatch0.Use();
		Invoke("Joke3", 5.6f);
	}
	
	void Joke3 () {
		Leaf.LightOn();
		platform.Use();
	}
	
	void Final () {
		Instantiate(puppet, new Vector2(0f, 31.5f), Quaternion.identity);
		// This looks up the spawned puppet by its "Puppet" tag. A flare fadeSpeed of 0 keeps it
		// dark until FinalUpdate raises it.
		LensFlare = GameObject.FindGameObjectWithTag("Puppet").GetComponentInChildren<LensFlare>();
		LensFlare.fadeSpeed = 0;
		// CameraFollow is disabled so that FinalUpdate alone positions the camera.
		mainCamera.GetComponent<CameraFollow>().enabled = false;
		Invoke("Final1", 2f);
	}
	
	void Final1 () {
		Buttons.hidePanel = true;
		mainCamera.GetComponent<Animator>().runtimeAnimatorController = animatorController;
		mainCamera.GetComponent<Animator>().enabled = true;
		cameraMove = true;
		Invoke("MusicToMainMenu", 1f);
	}
	
	void MusicToMainMenu () {
		GameMusic GameMusic = GameObject.Find("GameMusic(Clone)").GetComponent<GameMusic>();
		GameMusic.ChangeMusic(GameMusic.mainMenu, 0.002f);
	}
	
	void FinalUpdate () {
		// The speed cap grows by 0.02 per frame up to 2, which takes about 100 frames. It is the
		// maxSpeed passed to SmoothDamp.
		if(cameraMove && cameraMoveSpeed < 2f)
			cameraMoveSpeed += 0.02f;
		if(cameraMove && mainCamera.position.y <= 50.499f)
			mainCamera.position = Vector3.SmoothDamp(mainCamera.position, new Vector3(0f, 50.5f, -15f), ref velocity, dampTime, cameraMoveSpeed);
		else if(cameraMove && mainCamera.position.y > 50.499f)
			mainCamera.position = new Vector3(0f, 50.5f, -15f);
		// Above y 49, the flare's fadeSpeed climbs by 1 per frame and is held at 100.
		if(mainCamera.position.y > 49) {
			if(LensFlare.fadeSpeed < 100)
				LensFlare.fadeSpeed += 1;
			else
				LensFlare.fadeSpeed = 100;
		}
		if(mainCamera.position.y == 50.5f && Application.CanStreamedLevelBeLoaded("MainMenu")) {
			// The puppet is kept across the scene load, and MainMenuType 1 is stored for the menu
			// scene to read.
			DontDestroyOnLoad(GameObject.FindGameObjectWithTag("Puppet"));
			PlayerPrefs.SetInt("MainMenuType", 1);
			Application.LoadLevel("MainMenu");
		}
	}
}
