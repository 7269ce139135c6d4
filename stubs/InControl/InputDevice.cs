// Stand-in for the InControl input library (not its code): the gamepad, attached while the engine reports a joystick.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl
{
	public class InputDevice
	{
		/// <summary>The device given when no gamepad is attached: every control reads 0.</summary>
		public static readonly InputDevice Null = new InputDevice("None");

		/// <summary>The controls a new binding can be made from, in the order listening scans them.</summary>
		internal static readonly InputControlType[] Buttons =
		{
			InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
			InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.LeftTrigger, InputControlType.RightTrigger,
			InputControlType.Back, InputControlType.Start, InputControlType.LeftStickButton, InputControlType.RightStickButton,
			InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight
		};
		internal static readonly InputControlType[] Bindable = Buttons.Concat(new[] {
			InputControlType.LeftStickUp, InputControlType.LeftStickDown, InputControlType.LeftStickLeft, InputControlType.LeftStickRight,
			InputControlType.RightStickUp, InputControlType.RightStickDown, InputControlType.RightStickLeft, InputControlType.RightStickRight
		}).ToArray();

		readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

		internal InputDevice(string name)
		{
			Name = name;
		}

		public string Name { get; internal set; }

		public bool IsAttached { get { return this != Null && Input.GetJoystickNames().Any(n => !string.IsNullOrEmpty(n)); } }

		public InputControl GetControl(InputControlType type)
		{
			InputControl control;
			if (!controls.TryGetValue(type, out control))
				controls[type] = control = new InputControl(this, type);
			return control;
		}

		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
		public InputControl Command { get { return GetControl(InputControlType.Command); } }
		public InputControl DPadX { get { return GetControl(InputControlType.DPadX); } }
		public InputControl DPadY { get { return GetControl(InputControlType.DPadY); } }
		public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
		public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }

		/// <summary>Whether a button, trigger or D-pad direction (not a stick) went down this frame.</summary>
		public bool AnyButtonWasPressed { get { return Buttons.Any(b => GetControl(b).WasPressed); } }
	}
}
