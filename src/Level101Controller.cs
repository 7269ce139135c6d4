/*
 * Runs the scripted opening of level 101 and chooses the start mode from the Level101Type
 * preference. Awake handles type 2 by asking StartPosition to teleport the player. Start finds or
 * creates the persistent music object and runs the intro only for type 0 when a Puppet-tagged
 * object exists, then stores 1. The intro disables input, pausing and the follow camera, then
 * schedules its steps by name with Invoke over about a minute. During the platform ride,
 * LateUpdate keeps the kinematic player riding on the platform.
 */
using UnityEngine;

public class Level101Controller : MonoBehaviour 
{
    [SerializeField]
    Pauser Pauser;
    [SerializeField]
    Buttons Buttons; 
    [SerializeField]
    StartPosition StartPosition;
    [SerializeField]
    Hatch0 Hatch0;
    [SerializeField]
    Hatch Hatch1;
    [SerializeField]
    Lift platform;
    [SerializeField]
    GameObject sides;
    [SerializeField]
    GameObject gameMusic;
    [SerializeField]
    Level101Camera Level101Camera;
    [SerializeField]
    SpriteRenderer[] LeafSprites;
    [SerializeField]
    Leaf Leaf;
    [SerializeField]
    SpriteRenderer platformLight;
    [SerializeField]
    AudioClip platformBeep;
    Panel Panel;
    Camera Camera;
    GameMusic GameMusic;
    GhostButton GhostButton;
    Transform mainCamera;
    Transform player1Trs;
    Transform platformTrs;
    bool moveKinematicPlayer;

    void Awake()
    {
        Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        GhostButton = Panel.player1.GetComponent<GhostButton>();
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        player1Trs = Panel.player1.transform;
        platformTrs = platform.transform;
        // Here GetInt has no default, so a missing key reads as 0 and does not trigger the final
        // start.
        if (PlayerPrefs.GetInt("Level101Type") == 2)
        {
            StartFinal();
        }
    }
    void Start() 
    {
        // Unity names an instantiated copy with a "(Clone)" suffix, so an existing music object is
        // reused instead of being duplicated.
        if (GameObject.Find("GameMusic(Clone)") == null)
        {
            GameObject gameMusicObj = Instantiate(gameMusic) as GameObject;
            GameMusic = gameMusicObj.GetComponent<GameMusic>();
        }
        else
            GameMusic = GameObject.Find("GameMusic(Clone)").GetComponent<GameMusic>();
        if (PlayerPrefs.GetInt("Level101Type", 1) == 0 && GameObject.FindGameObjectWithTag("Puppet") != null)
            StartIntro();
        // Writing 1 after the check means a later load runs neither the intro nor the final start
        // unless something sets the key again.
        PlayerPrefs.SetInt("Level101Type", 1);
    }
    void LateUpdate()
    {
        if (moveKinematicPlayer)
        {
            // Running in LateUpdate places the player after the platform has moved this frame. The
            // 1.025 offset keeps them standing on top of it, and they are kinematic, so physics
            // does not push back.
            player1Trs.position = new Vector3(platformTrs.position.x, platformTrs.position.y + 1.025f, platformTrs.position.z);
        }
    }
    void StartIntro()
    {
        Panel.stopCurrentTime = true;
        Buttons.hidePanel = true;
        Buttons.HidePanelNow();
        BlockInputs.blockInputs = true;
        GhostButton.enabled = false;
        Pauser.enabled = false;
        Camera.GetComponent<CameraFollow>().enabled = false;
        Camera.GetComponent<Animator>().enabled = true;
        Level101Camera.enabled = false;
        // The player is placed 4.025 units above the puppet and 3.075 units below the platform's
        // start height of 38.6.
        GameObject.FindGameObjectWithTag("Puppet").transform.position = new Vector3(0f, 31.5f, 0f);
        Panel.player1.rigidbody2D.isKinematic = true;
        Panel.player1.transform.position = new Vector3(0, 35.525f, 0);
        platform.maxDistance = 38.6f;
        platform.transform.position = new Vector3(0, platform.maxDistance, 0);
        platform.Speed = 0.86f;
        Hatch0.openOnStart = true;
        Hatch1.openOnStart = true;
        PipeModeOn();
        // The Invoke delays count from this call, so for example PlatfromDown fires 0.6 s after
        // the first PlatformBlink. FinishIntro at 60 s restores control, and the ghost button
        // returns 1.6 s later.
        Invoke("Lens", 0.2f);
        Invoke("MusicToIntro", 2f);
        Invoke("PlatformBlink", 11.2f);
        Invoke("PlatfromDown", 11.8f);
        Invoke("MusicToLevels", 18f);
        Invoke("PipeModeOff", 50f);
        Invoke("PlatformBlink", 56f);
        Invoke("PanelOn", 59f);
        Invoke("FinishIntro", 60f);
        Invoke("AllowGhost", 61.6f);
    }
    void PipeModeOn()
    {
        // Hiding the sides and moving the leaf sprites to the Default sorting layer sets up the
        // pipe view. Camera shake is switched off and its current offset cleared, so a shake in
        // progress does not linger.
        sides.SetActive(false);
        for (int i = 0; i < LeafSprites.Length; i++)
            LeafSprites[i].sortingLayerName = "Default";
        mainCamera.GetComponent<CameraFollow>().shakesAllowed = false;
        mainCamera.GetComponent<CameraFollow>().shakeVector = Vector3.zero;
    }
    void Lens()
    {
        GameObject.FindGameObjectWithTag("Puppet").GetComponentInChildren<LensFlare>().fadeSpeed = 1.4f;
    }
    void MusicToIntro()
    {
        GameMusic.ChangeMusic(GameMusic.intro, 0.002f);
    }
    void PlatformBlink()
    {
        // The Leaf component is kept off from the first blink until FinishIntro turns it back on.
        if (Leaf.enabled)
            Leaf.enabled = false;
        platformLight.enabled = true;
        AudioSource.PlayClipAtPoint(platformBeep, transform.position);
        Invoke("PlatformBlinkOff", 0.2f);
    }
    void PlatformBlinkOff()
    {
        platformLight.enabled = false;
    }
    void PlatfromDown()
    {
        // The player is pinned to the platform from this moment, and control passes from the
        // camera Animator to CameraFollow for the descent.
        moveKinematicPlayer = true;
        platform.Use();
        Camera.GetComponent<Animator>().enabled = false;
        Camera.GetComponent<CameraFollow>().enabled = true;
    }
    void MusicToLevels()
    {
        GameMusic.ChangeMusic(GameMusic.levels, 0.002f);
    }
    void PipeModeOff()
    {
        sides.SetActive(true);
        for (int i = 0; i < LeafSprites.Length; i++)
            LeafSprites[i].sortingLayerName = "Background";
        mainCamera.GetComponent<CameraFollow>().shakesAllowed = true;
    }
    void PlatformStop()
    {
    }
    void PanelOn()
    {
        Buttons.hidePanel = false;
    }
    void FinishIntro()
    {
        // The puppet is destroyed here, so the Lens step and the Start check that look it up by
        // tag must run before this point.
        Destroy(GameObject.FindGameObjectWithTag("Puppet"));
        moveKinematicPlayer = false;
        Panel.player1.rigidbody2D.isKinematic = false;
        Level101Camera.enabled = true;
        Panel.stopCurrentTime = false;
        Pauser.enabled = true;
        Leaf.enabled = true;
        BlockInputs.blockInputs = false;
    }
    void AllowGhost()
    {
        GhostButton.enabled = true;
    }
    void StartFinal()
    {
        StartPosition.teleportStart = true;
    }
}
