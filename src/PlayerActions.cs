/*
 * Defines an InControl action set with seven button actions and a Move axis built from Left and
 * Right. The factory adds one keyboard key and one or two gamepad controls per action. It also
 * configures listening for rebinding: Escape cancels the capture, and device input is limited to
 * face buttons, bumpers and triggers. Every binding that gets added saves the whole set to
 * PlayerPrefs under "Operation".
 */
using UnityEngine;
using InControl;

public class PlayerActions : PlayerActionSet {
	public PlayerAction Left;
	public PlayerAction Right;
	public PlayerAction Jump;
	public PlayerAction Shot;
	public PlayerAction Bomb;
	public PlayerAction Use;
	public PlayerAction Ghost;
	public PlayerOneAxisAction Move;

	public PlayerActions() {
		Left = CreatePlayerAction("Left");
		Right = CreatePlayerAction("Right");
		Jump = CreatePlayerAction("Jump");
		Shot = CreatePlayerAction("Shot");
		this.Bomb = CreatePlayerAction("Bomb");
		Use = CreatePlayerAction("Use");
		Ghost = CreatePlayerAction("Ghost");
		// Move reads negative from Left and positive from Right, which PlayerControl quantizes to
		// -1, 0 or 1.
		Move = CreateOneAxisPlayerAction(Left, Right);
	}

	public static PlayerActions CreateWithDefaultBindings()
	{
		PlayerActions playerActions = new PlayerActions();

		playerActions.Left.AddDefaultBinding(Key.A);
		playerActions.Left.AddDefaultBinding(InputControlType.DPadLeft);
		playerActions.Left.AddDefaultBinding(InputControlType.LeftStickLeft);

		playerActions.Right.AddDefaultBinding(Key.D);
		playerActions.Right.AddDefaultBinding(InputControlType.DPadRight);
		playerActions.Right.AddDefaultBinding(InputControlType.LeftStickRight);

		playerActions.Jump.AddDefaultBinding(Key.W);
		playerActions.Jump.AddDefaultBinding(InputControlType.Action1);

		playerActions.Shot.AddDefaultBinding(Key.Space);
		playerActions.Shot.AddDefaultBinding(InputControlType.Action2);

		playerActions.Bomb.AddDefaultBinding(Key.B);
		playerActions.Bomb.AddDefaultBinding(InputControlType.RightBumper);

		playerActions.Use.AddDefaultBinding(Key.E);
		playerActions.Use.AddDefaultBinding(InputControlType.Action3);

		playerActions.Ghost.AddDefaultBinding(Key.G);
		playerActions.Ghost.AddDefaultBinding(InputControlType.Action4);

		playerActions.ListenOptions.IncludeUnknownControllers = true;
		// Together these limits allow at most one keyboard key and one device control per action.
		playerActions.ListenOptions.MaxAllowedBindings = 2;
		playerActions.ListenOptions.MaxAllowedBindingsPerType = 1;

		playerActions.ListenOptions.OnBindingFound = (action, binding) => {
			// Escape is never bound; it stops listening and returns false, which cancels the
			// capture.
			if (binding.BindingSourceType == BindingSourceType.KeyBindingSource && binding == new KeyBindingSource(Key.Escape))
			{
				action.StopListeningForBinding();

				return false;
			}

			// Any device control outside these eight, such as the D-pad or sticks used by the
			// defaults, cancels the capture instead of being bound.
			if (binding.BindingSourceType == BindingSourceType.DeviceBindingSource && 
				binding != new DeviceBindingSource(InputControlType.Action1) &&
			    binding != new DeviceBindingSource(InputControlType.Action2) &&
			    binding != new DeviceBindingSource(InputControlType.Action3) &&
			    binding != new DeviceBindingSource(InputControlType.Action4) &&
			    binding != new DeviceBindingSource(InputControlType.LeftBumper) &&
			    binding != new DeviceBindingSource(InputControlType.LeftTrigger) &&		    
			    binding != new DeviceBindingSource(InputControlType.RightBumper) &&
			    binding != new DeviceBindingSource(InputControlType.RightTrigger))
			{
				action.StopListeningForBinding();

				return false;
			}

			// Anything not caught above is accepted as the new binding.
			return true;
		};

		playerActions.ListenOptions.OnBindingAdded += (action, binding) => {
			// Save serializes every action, so each added binding immediately persists the full
			// current layout.
			PlayerPrefs.SetString("Operation", playerActions.Save());
		};

		playerActions.ListenOptions.OnBindingRejected += (action, binding, reason) => {
			// A rejected binding ends listening rather than waiting for another press.
			action.StopListeningForBinding();
		};

		return playerActions;
	}
}
