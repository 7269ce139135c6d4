// Stand-in for the InControl input library (not its code): the active gamepad, the keyboard state, and the per-frame update of the action sets.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		static readonly InputDevice pad = new InputDevice("Controller");
		static readonly List<WeakReference<PlayerActionSet>> sets = new List<WeakReference<PlayerActionSet>>();

		/// <summary>The gamepad, named after the first joystick the engine reports; InputDevice.Null when there is none.</summary>
		public static InputDevice ActiveDevice
		{
			get
			{
				string name = Input.GetJoystickNames().FirstOrDefault(n => !string.IsNullOrEmpty(n));
				if (name == null)
					return InputDevice.Null;
				pad.Name = name;
				return pad;
			}
		}

		/// <summary>Whether any keyboard key is held.</summary>
		public static bool AnyKeyIsPressed { get { return Keys.All.Any(Keys.Held); } }

		internal static void Register(PlayerActionSet set)
		{
			sets.Add(new WeakReference<PlayerActionSet>(set));
		}

		/// <summary>
		/// Updates every live action set for this frame (LastInputType, listening for a binding).
		/// Sets also update themselves on first use in a frame, so calling this only makes sure
		/// that frames where no script reads them are not missed. Call it once per frame before
		/// the scripts' Update.
		/// </summary>
		internal static void Update()
		{
			sets.RemoveAll(r => { PlayerActionSet s; return !r.TryGetTarget(out s); });
			foreach (WeakReference<PlayerActionSet> r in sets.ToArray())
			{
				PlayerActionSet set;
				if (r.TryGetTarget(out set))
					set.Update();
			}
		}

		/// <summary>Forgets every action set (between tests).</summary>
		internal static void Reset()
		{
			sets.Clear();
		}
	}
}
