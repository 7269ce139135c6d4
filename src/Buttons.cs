using UnityEngine;

/// <summary>
/// Buttons of the HUD and of the pause and operation panels.
/// </summary>
public class Buttons : MonoBehaviour
{
	[HideInInspector]
	public bool hidePanel;

	public void HidePanelNow ()
	{
	}

	public void OperationPanelBack ()
	{
	}
}
