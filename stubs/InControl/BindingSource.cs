// Stand-in for the InControl input library (not its code): bindings of an action to a key or a gamepad control.
using System;

namespace InControl
{
	public enum BindingSourceType
	{
		None, KeyBindingSource, DeviceBindingSource
	}

	public enum BindingSourceRejectionType
	{
		None, DuplicateBindingOnAction, DuplicateBindingOnActionSet
	}

	public abstract class BindingSource
	{
		const float threshold = 0.5f;

		/// <summary>The key's or control's name shown to the player.</summary>
		public abstract string Name { get; }
		public abstract string DeviceName { get; }
		public abstract BindingSourceType BindingSourceType { get; }

		internal abstract float Value { get; }
		internal abstract float LastValue { get; }
		internal abstract bool WasPressed { get; }
		internal bool IsPressed { get { return Value > threshold; } }
		internal bool WasPressedLastFrame { get { return LastValue > threshold; } }

		public abstract bool Equals(BindingSource other);
		public override bool Equals(object other) { return Equals(other as BindingSource); }
		public abstract override int GetHashCode();
		public override string ToString() { return Name; }

		public static bool operator ==(BindingSource a, BindingSource b)
		{
			if (ReferenceEquals(a, b))
				return true;
			return !ReferenceEquals(a, null) && a.Equals(b);
		}

		public static bool operator !=(BindingSource a, BindingSource b) { return !(a == b); }
	}

	/// <summary>
	/// This stub binds one Key, while InControl's KeyBindingSource holds a key combination of one
	/// or more keys.
	/// </summary>
	public class KeyBindingSource : BindingSource
	{
		public KeyBindingSource(Key key) { Control = key; }

		public Key Control { get; private set; }

		public override string Name { get { return Keys.Name(Control); } }
		public override string DeviceName { get { return "Keyboard"; } }
		public override BindingSourceType BindingSourceType { get { return BindingSourceType.KeyBindingSource; } }

		internal override float Value { get { return Keys.Held(Control) ? 1f : 0f; } }
		internal override float LastValue { get { return Keys.HeldLastFrame(Control) ? 1f : 0f; } }
		internal override bool WasPressed { get { return Keys.Down(Control); } }

		public override bool Equals(BindingSource other)
		{
			KeyBindingSource k = other as KeyBindingSource;
			return !ReferenceEquals(k, null) && k.Control == Control;
		}

		public override int GetHashCode() { return (int)Control; }
	}

	public class DeviceBindingSource : BindingSource
	{
		public DeviceBindingSource(InputControlType control) { Control = control; }

		public InputControlType Control { get; private set; }

		public override string Name { get { return InputControl.NameOf(Control); } }
		/// <summary>The attached gamepad's name, or "Controller" when none is attached.</summary>
		public override string DeviceName
		{
			get
			{
				InputDevice device = InputManager.ActiveDevice;
				return device.IsAttached ? device.Name : "Controller";
			}
		}
		public override BindingSourceType BindingSourceType { get { return BindingSourceType.DeviceBindingSource; } }

		/// <summary>
		/// This stub always reads the active gamepad, while InControl's DeviceBindingSource reads
		/// the control on whichever device it is given when the action updates.
		/// </summary>
		InputControl Read { get { return InputManager.ActiveDevice.GetControl(Control); } }
		internal override float Value { get { return Math.Max(0f, Read.Value); } }
		internal override float LastValue { get { return Math.Max(0f, Read.LastValue); } }
		internal override bool WasPressed { get { return Read.WasPressed; } }

		public override bool Equals(BindingSource other)
		{
			DeviceBindingSource d = other as DeviceBindingSource;
			return !ReferenceEquals(d, null) && d.Control == Control;
		}

		public override int GetHashCode() { return 1000 + (int)Control; }
	}
}
