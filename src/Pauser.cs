/*
 * Handles pausing for a level. Pause-button or Command presses toggle pause, and Action2 acts as
 * back: it closes the keypad, leaves the operation panel, or unpauses. Pausing blocks player
 * input, shows either a blur or a black canvas, mutes looping sounds that are playing, and pauses
 * dialogue audio. It records what it silenced so that unpausing restores exactly that. Update
 * enforces timeScale from the paused flag every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using InControl;

public class Pauser : MonoBehaviour
{
    [HideInInspector]
    public bool paused = false;
    [HideInInspector]
    public bool allowPauser = true;
    [SerializeField]
    private GameObject uiPauser;
    [SerializeField]
    private GameObject uiOperationPanel;
    [SerializeField]
    private Text uiText;
    [SerializeField]
    private Button uiContinue;
    [SerializeField]
    private EventSystem eventSystem;
    [SerializeField]
    private Buttons Buttons;
    [SerializeField]
    private GameObject dialogue;
    private KeyPad KeyPad;
    private BlurEffect BlurEffect;
    private CanvasBlack CanvasBlack;
    private Dialogue Dialogue;
    private bool dialoguePaused;
    private AudioSource[] sources;
    private List<AudioSource> loopSources = new List<AudioSource>();


    void Start()
    {
        uiText.GetComponent<Text>().text = LanguageManager.GetText("paused");

        BlurEffect = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<BlurEffect>();
        CanvasBlack = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().CanvasBlack;

        KeyPad = GameObject.FindGameObjectWithTag("KeyPad").GetComponent<KeyPad>();

        // Dialogue stays null when no object carries the "Dialogue" tag.
        if (GameObject.FindGameObjectWithTag("Dialogue") != null)
        {
            Dialogue = GameObject.FindGameObjectWithTag("Dialogue").GetComponent<Dialogue>();
        }
    }

    void Update()
    {
        // The cursor is hidden and locked again on every frame.
        Screen.showCursor = false;
        Screen.lockCursor = true;

        // While OperationController.listening is true, presses are not treated as pause input.
        if (OperationController.listening == false)
        {
            PauserInputs();
        }

        if (paused == true)
        {
            Time.timeScale = 0f;
        }
        else {
            Time.timeScale = 1f;
        }
    }

    private void PauserInputs()
    {
        // Action2 only ever unpauses, never pauses. The first check requires the operation panel
        // to be closed and the second requires it open, so at most one of them fires per press.
        if (InputManager.ActiveDevice.Action2.WasPressed)
        {
            if(paused == true && allowPauser == true && uiOperationPanel.activeSelf == false)
            {
                PauserPanelOnOff();
                audio.Play();
            }
            if(uiOperationPanel.activeSelf == true)
            {
                Buttons.OperationPanelBack();
                audio.Play();
            }
            if (KeyPad.uiKeyPad.activeSelf == true)
            {
                KeyPad.Exit();
                audio.Play();
            }
        }

        // With the keypad open, this press only closes the keypad; the pause state is left
        // untouched.
        if (Input.GetButtonDown("Pauser") || InputManager.ActiveDevice.Command.WasPressed)
        {
            audio.Play();
            if (KeyPad.uiKeyPad.activeSelf == true)
            {
                KeyPad.Exit();
            }
            else
            {
                if (allowPauser == true && uiOperationPanel.activeSelf == false)
                {
                    PauserPanelOnOff();
                }
                if (uiOperationPanel.activeSelf == true)
                {
                    Buttons.OperationPanelBack();
                }
            }
        }
    }

    public void PauserPanelOnOff()
    {
        paused = !paused;
        BlockInputs.blockInputs = paused;

        // An unset "Effects" key reads as 2, which uses the camera blur; any other value darkens
        // with CanvasBlack instead.
        if (PlayerPrefs.GetInt("Effects", 2) == 2)
        {
            BlurEffect.enabled = paused;
        }
        else {
            CanvasBlack.Black(paused);
        }

        if (paused == true)
        {
            // Selecting Continue puts controller navigation on it. OnSelect shows its highlight
            // right away.
            eventSystem.SetSelectedGameObject(uiContinue.gameObject);
            uiContinue.OnSelect(new BaseEventData(eventSystem));
            sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (var a in sources)
            {
                // Only looping sources that are playing are muted and recorded, so one-shot sounds
                // continue while paused.
                if (a.isPlaying == true && a.loop == true)
                {
                    loopSources.Add(a);
                    a.mute = true;
                }
            }
            // dialoguePaused records that the dialogue was audible, so unpausing resumes it only
            // in that case.
            if (Dialogue.audio.isPlaying == true)
            {
                dialoguePaused = true;
                Dialogue.audio.Pause();
            }
            Dialogue.uiText.gameObject.SetActive(false);
        }
        else {
            // Unpausing also closes the operation panel, which keeps the Action2 and pause-button
            // checks consistent on the next press.
            uiOperationPanel.SetActive(false);
            foreach (var a in loopSources)
            {
                a.mute = false;
            }
            loopSources.Clear();
            if (dialoguePaused == true)
            {
                dialoguePaused = false;
                Dialogue.audio.Play();
            }
            Dialogue.uiText.gameObject.SetActive(true);
        }

        uiPauser.SetActive(paused);
    }
}
