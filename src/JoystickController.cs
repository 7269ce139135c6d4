/*
 * Lets a gamepad drive the scene's UI. It finds the EventSystem, restores a selection when none is
 * held, moves the selection with the d-pad or left stick, nudges sliders, and turns Action1 into a
 * submit. Navigation runs only while a selection exists and the EventSystem is sending navigation
 * events.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoystickController : MonoBehaviour {

	private EventSystem eventSystem;
	private Selectable next;

	private bool pressed;

	private void Update () {
		Reference ();

		if (eventSystem != null) {
			SelectSomething ();
		}

		if (eventSystem != null && eventSystem.currentSelectedGameObject != null && eventSystem.sendNavigationEvents) {
			Controller ();
		}
	}

	private void Reference () {
		// The Loading and Tunnel scenes are skipped. In any other scene the lookup repeats each
		// frame until an object named EventSystem is found.
		if (Application.loadedLevelName != "Loading" && Application.loadedLevelName != "Tunnel" && eventSystem == null) {
			eventSystem = GameObject.Find ("EventSystem").GetComponent <EventSystem> ();
		}
	}

	private void SelectSomething () {
		if (eventSystem.currentSelectedGameObject == null) {
			eventSystem.SetSelectedGameObject (eventSystem.lastSelectedGameObject);
		}
	}

	private void Controller () {
		InputDevice inputDevice = InputManager.ActiveDevice;

		// pressed latches after one step, so a held direction moves the selection only once. It
		// clears only when all four axes read exactly 0.
		if (!pressed) {
			// A negative Y value selects the element above, and a positive Y value selects the one
			// below.
			if (inputDevice.DPadY.Value < -0.1f || inputDevice.LeftStickY.Value < -0.1f) {
				pressed = true;

				next = eventSystem.currentSelectedGameObject.GetComponent <Selectable> ().FindSelectableOnUp ();
				if (next != null) {
					next.Select ();
				}
			}
			
			if (inputDevice.DPadY.Value > 0.1f || inputDevice.LeftStickY.Value > 0.1f) {
				pressed = true;

				next = eventSystem.currentSelectedGameObject.GetComponent <Selectable> ().FindSelectableOnDown ();
				if (next != null) {
					next.Select ();
				}
			}

			if (inputDevice.DPadX.Value < -0.1f || inputDevice.LeftStickX.Value < -0.1f) {
				pressed = true;

				next = eventSystem.currentSelectedGameObject.GetComponent <Selectable> ().FindSelectableOnLeft ();
				if (next != null) {
					next.Select ();
				}

				// The slider check uses whatever is selected after the move, so a slider with no
				// left neighbour loses 1.
				if (eventSystem.currentSelectedGameObject.GetComponent <Slider> () != null) {
					eventSystem.currentSelectedGameObject.GetComponent <Slider> ().value -= 1;
				}
			}

			if (inputDevice.DPadX.Value > 0.1f || inputDevice.LeftStickX.Value > 0.1f) {
				pressed = true;

				next = eventSystem.currentSelectedGameObject.GetComponent <Selectable> ().FindSelectableOnRight ();
				if (next != null) {
					next.Select ();
				}

				if (eventSystem.currentSelectedGameObject.GetComponent <Slider> () != null) {
					eventSystem.currentSelectedGameObject.GetComponent <Slider> ().value += 1;
				}
			}
		}

		if (inputDevice.DPadY.Value == 0f && inputDevice.LeftStickY.Value == 0f && inputDevice.DPadX.Value == 0f && inputDevice.LeftStickX.Value == 0f) {
			pressed = false;
		}

		// Submit goes only to a selection that is active in the hierarchy, and it carries a fresh
		// pointer event.
		if (InputManager.ActiveDevice.Action1.WasPressed && eventSystem.currentSelectedGameObject != null && eventSystem.currentSelectedGameObject.activeInHierarchy) {
			PointerEventData pointer = new PointerEventData (EventSystem.current);

			ExecuteEvents.Execute (eventSystem.currentSelectedGameObject, pointer, ExecuteEvents.submitHandler);
		}
	}
}
