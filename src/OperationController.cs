/*
 * Lets the player rebind input actions from a settings screen, using binding slot 0 for keyboard
 * and slot 1 for controller. Start builds default bindings and loads any saved set from
 * PlayerPrefs. Input switches the slot used by Button and the labels, and Button starts listening
 * to replace that slot's binding. Each LateUpdate checks for a listening action, cancels it on
 * input from the other device type, turns UI navigation off while listening, and refreshes the
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 操作设置
/// </summary>
public class OperationController : MonoBehaviour
{
    /// <summary>
    /// Rewritten every LateUpdate from Listening(); static so other code can tell whether a rebind
    /// is in progress.
    /// </summary>
    public static bool listening = false;

    [SerializeField]
    private Text inputText;

    [SerializeField]
    private Button left;

    [SerializeField]
    private Button right;

    [SerializeField]
    private Text[] ActionIndex;

    [SerializeField]
    private EventSystem eventSystem;

    /// <summary>
    /// Index into each action's Bindings: 0 is the keyboard slot and 1 the controller slot.
    /// </summary>
    private int currentInput = 0;

    /// <summary>
    /// Lets LateUpdate change sendNavigationEvents only once per listening start or stop.
    /// </summary>
    private bool oneTime = true;

    public static PlayerActions playerActions = null;
    private void Start()
    {
        // Defaults are created first so Load has an action set to overlay.
        playerActions = PlayerActions.CreateWithDefaultBindings();
        LoadBindings();
    }

    /// <summary>
    /// 读取操作设置
    /// </summary>
    private void LoadBindings()
    {
        if (PlayerPrefs.HasKey("Operation"))
        {
            playerActions.Load(PlayerPrefs.GetString("Operation"));
        }
    }

    /// <summary>
    /// 输入设置按钮
    /// </summary>
    public void Input()
    {
        // Flips between the two slots: 0 becomes 1, and 1 becomes 0.
        if (currentInput == 1)
        {
            currentInput = 0;
        }
        else
        {
            currentInput = 1;
        }
        InputListenSwitcher();
    }

    /// <summary>
    /// 输入设置按钮监听
    /// </summary>
    private void InputListenSwitcher()
    {
        if (currentInput == 0)//键盘
        {
            playerActions.ListenOptions.IncludeKeys = true;
            playerActions.ListenOptions.IncludeControllers = false;
            left.interactable = true;
            right.interactable = true;
        }
        else//手柄
        {
            playerActions.ListenOptions.IncludeKeys = false;
            playerActions.ListenOptions.IncludeControllers = true;
            left.interactable = false;
            right.interactable = false;
        }
    }

    /// <summary>
    /// 监听按键
    /// </summary>
    public void Button(int index)
    {
        // A second press on an action that is already listening is ignored rather than restarting
        // it.
        if (!playerActions.Actions[index].IsListeningForBinding)
        {
            listening = true;
            // Replaces the binding in the current slot instead of adding one.
            playerActions.Actions[index].ListenForBindingReplacing(playerActions.Actions[index].Bindings[currentInput]);
        }
    }

    /// <summary>
    /// 重置默认
    /// </summary>
    public void Reset()
    {
        playerActions.Reset();
        // Saves under the same key that LoadBindings reads.
        PlayerPrefs.SetString("Operation", playerActions.Save());
    }

    private void LateUpdate()
    {
        listening = Listening();
        // While listening, navigation is off so the pressed key or stick is not also taken as a
        // move of the UI selection.
        if (oneTime && listening)
        {
            if (eventSystem.sendNavigationEvents)
            {
                eventSystem.sendNavigationEvents = false;
                oneTime = false;
            }
        }
        if (!oneTime && !listening)
        {
            if (!eventSystem.sendNavigationEvents)
            {
                eventSystem.sendNavigationEvents = true;
                oneTime = true;
            }
        }

        // The device name shown comes from action 0's binding in the current slot.
        inputText.text = playerActions.Actions[0].Bindings[currentInput].DeviceName;
        for (int i = 0; i < ActionIndex.Length; i++)
        {
            if (playerActions.Actions[i].IsListeningForBinding)
            {
                ActionIndex[i].text = LanguageManager.GetText("pressButton");
            }
            else
            {
                ActionIndex[i].text = playerActions.Actions[i].Bindings[currentInput].Name;
            }
        }
    }

    /// <summary>
    /// 监听变量
    /// </summary>
    private bool Listening()
    {
        for (int i = 0; i < ActionIndex.Length; i++)
        {
            if (playerActions.Actions[i].IsListeningForBinding)
            {
                // With && before ||, this means keyboard mode with a controller button pressed, or
                // controller mode with a key pressed; either one stops listening, but this frame
                // still returns true.
                if (currentInput == 0 && InControl.InputManager.ActiveDevice.AnyButtonWasPressed || currentInput == 1 && InControl.InputManager.AnyKeyIsPressed)
                {
                    playerActions.Actions[i].StopListeningForBinding();
                }
                return true;
            }
        }
        return false;
    }

}
