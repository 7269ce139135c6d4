// Stand-in for the InControl input library (not its code): one gamepad control, read from the engine's Input.
using System;
using UnityEngine;

namespace InControl
{
	public class InputControl
	{
		const float threshold = 0.5f;

		readonly InputDevice device;

		internal InputControl(InputDevice device, InputControlType target)
		{
			this.device = device;
			Target = target;
		}

		public InputControlType Target { get; private set; }

		/// <summary>The name shown to the player: "A", "Left Bumper", "DPad Left".</summary>

		/// <summary>0 or 1 for a button; the axis value for an axis (-1..1); 0..1 for a stick or D-pad direction.</summary>
		public float Value { get { return Read(false); } }
		public float LastValue { get { return Read(true); } }

		public bool IsPressed { get { return Math.Abs(Value) > threshold; } }

		public bool WasPressed
		{
			get
			{
				KeyCode button = ButtonOf(Target);
				if (button != KeyCode.None)
					return device.IsAttached && Input.GetKeyDown(button);
				return IsPressed && Math.Abs(LastValue) <= threshold;
			}
		}


		/// <summary>
		/// This stub reads the engine's Input anew on each call and works out the previous frame's
		/// value from the current key state, while InControl's InputControl keeps values that its
		/// device updates once per frame.
		/// </summary>
		float Read(bool lastFrame)
		{
			if (!device.IsAttached)
				return 0f;
			KeyCode button = ButtonOf(Target);
			if (button != KeyCode.None)
			{
				bool held = lastFrame
					? !Input.GetKeyDown(button) && (Input.GetKey(button) || Input.GetKeyUp(button))
					: Input.GetKey(button);
				return held ? 1f : 0f;
			}
			float sign;
			string axis = AxisOf(Target, out sign);
			if (axis == null)
				return 0f;
			float raw = lastFrame ? Input.GetAxisRawLastFrame(axis) : Input.GetAxisRaw(axis);
			return sign == 0f ? raw : Math.Max(0f, raw * sign);
		}

		internal static KeyCode ButtonOf(InputControlType type)
		{
			switch (type)
			{
				case InputControlType.Action1: return KeyCode.JoystickButton0;
				case InputControlType.Action2: return KeyCode.JoystickButton1;
				case InputControlType.Action3: return KeyCode.JoystickButton2;
				case InputControlType.Action4: return KeyCode.JoystickButton3;
				case InputControlType.LeftBumper: return KeyCode.JoystickButton4;
				case InputControlType.RightBumper: return KeyCode.JoystickButton5;
				case InputControlType.Back:
				case InputControlType.Select: return KeyCode.JoystickButton6;
				case InputControlType.Start:
				case InputControlType.Command: return KeyCode.JoystickButton7;
				case InputControlType.LeftStickButton: return KeyCode.JoystickButton8;
				case InputControlType.RightStickButton: return KeyCode.JoystickButton9;
			}
			return KeyCode.None;
		}

		/// <summary>The engine axis a control reads; sign is -1 or +1 for one direction of it, 0 for the whole axis.</summary>
		static string AxisOf(InputControlType type, out float sign)
		{
			sign = 0f;
			switch (type)
			{
				case InputControlType.LeftStickX: return "LeftStickX";
				case InputControlType.LeftStickY: return "LeftStickY";
				case InputControlType.RightStickX: return "RightStickX";
				case InputControlType.RightStickY: return "RightStickY";
				case InputControlType.DPadX: return "DPadX";
				case InputControlType.DPadY: return "DPadY";
				case InputControlType.LeftTrigger: return "LeftTrigger";
				case InputControlType.RightTrigger: return "RightTrigger";
			}
			sign = 1f;
			switch (type)
			{
				case InputControlType.LeftStickRight: return "LeftStickX";
				case InputControlType.LeftStickUp: return "LeftStickY";
				case InputControlType.RightStickRight: return "RightStickX";
				case InputControlType.RightStickUp: return "RightStickY";
				case InputControlType.DPadRight: return "DPadX";
				case InputControlType.DPadUp: return "DPadY";
			}
			sign = -1f;
			switch (type)
			{
				case InputControlType.LeftStickLeft: return "LeftStickX";
				case InputControlType.LeftStickDown: return "LeftStickY";
				case InputControlType.RightStickLeft: return "RightStickX";
				case InputControlType.RightStickDown: return "RightStickY";
				case InputControlType.DPadLeft: return "DPadX";
				case InputControlType.DPadDown: return "DPadY";
			}
			return null;
		}

		internal static string NameOf(InputControlType type)
		{
			switch (type)
			{
				case InputControlType.Action1: return "A";
				case InputControlType.Action2: return "B";
				case InputControlType.Action3: return "X";
				case InputControlType.Action4: return "Y";
			}
			return Keys.Spaced(type.ToString());
		}
	}
}
