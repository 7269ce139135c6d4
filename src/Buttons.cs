using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Buttons of the HUD and of the pause and operation panels. The death panel is the pause panel
/// with Continue disabled, so its Restart and main menu are the same handlers.
/// </summary>
public class Buttons : MonoBehaviour
{
	[HideInInspector]
	public bool hidePanel;

	[SerializeField]
	private CanvasGroup uiPanel;
	[SerializeField]
	private GameObject uiOperationPanel;
	[SerializeField]
	private Button uiOperation;
	[SerializeField]
	private Button uiOperationPanelBack;
	[SerializeField]
	private EventSystem eventSystem;

	private Pauser Pauser;

	void Start ()
	{
		Pauser = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().pauser.GetComponent<Pauser>();
	}

	void Update ()
	{
		// The HUD fades 0.05 a frame, so it goes or comes back in 20 frames, paused or not.
		if (hidePanel && uiPanel.alpha > 0)
		{
			uiPanel.alpha = Mathf.Max(uiPanel.alpha - 0.05f, 0);
		}
		else if (!hidePanel && uiPanel.alpha < 1)
		{
			uiPanel.alpha = Mathf.Min(uiPanel.alpha + 0.05f, 1);
		}
	}

	public void HidePanelNow ()
	{
		uiPanel.alpha = 0;
	}

	public void Continue ()
	{
		if (Pauser.paused)
		{
			Pauser.PauserPanelOnOff();
		}
	}

	public void Operation ()
	{
		uiOperationPanel.SetActive(true);
		Select(uiOperationPanelBack);
	}

	/// <summary>
	/// Closes the controls panel and gives the focus back to the pause panel's controls button.
	/// </summary>
	public void OperationPanelBack ()
	{
		uiOperationPanel.SetActive(false);
		Select(uiOperation);
	}

	public void Restart ()
	{
		Load(Application.loadedLevelName);
	}

	public void MainMenu ()
	{
		Load("MainMenu");
	}

	void Select (Button button)
	{
		eventSystem.SetSelectedGameObject(button.gameObject);
		button.OnSelect(new BaseEventData(eventSystem));
	}

	/// <summary>
	/// Time and input are given back first: the pause or the death panel left them stopped, and
	/// both outlive the scene.
	/// </summary>
	void Load (string level)
	{
		Pauser.paused = false;
		Time.timeScale = 1f;
		BlockInputs.blockInputs = false;
		PlayerPrefs.SetString("Loading", level);
		Application.LoadLevel("Loading");
	}
}
