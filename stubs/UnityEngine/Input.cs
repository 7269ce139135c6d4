// Stand-in for the Unity engine (not Unity's code): keys, axes and joysticks that the host sets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, float> lastAxes = new Dictionary<string, float>();
		static string[] joysticks = new string[0];

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Any(k => KeyName(k) == name); }
		public static bool GetKey(string name) { return held.Any(k => KeyName(k) == name); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		/// <summary>
		/// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
		/// not set up in the input manager.
		/// </summary>
		public static float GetAxisRaw(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0f; }
		internal static float GetAxisRawLastFrame(string axis) { float v; return lastAxes.TryGetValue(axis, out v) ? v : 0f; }
		public static string[] GetJoystickNames() { return joysticks; }

		/// <summary>
		/// Only Submit and Pauser are known here, each from fixed keys; any other name gives false,
		/// where Unity reads the input manager and throws for an undefined button.
		/// </summary>
		public static bool GetButtonDown(string button)
		{
			switch (button)
			{
				case "Submit": return down.Contains(KeyCode.Return) || down.Contains(KeyCode.KeypadEnter) || down.Contains(KeyCode.JoystickButton0);
				case "Pauser": return down.Contains(KeyCode.Escape);
			}
			return false;
		}

		/// <summary>The characters typed this frame.</summary>
		public static string inputString
		{
			get
			{
				string s = "";
				foreach (KeyCode k in down)
				{
					string n = KeyName(k);
					if (k == KeyCode.Backspace) s += "\b";
					else if (k == KeyCode.Return || k == KeyCode.KeypadEnter) s += "\n";
					else if (k == KeyCode.Space) s += " ";
					else if (n.Length == 1) s += n;
					else if (n.Length == 3 && n[0] == '[') s += n[1];
				}
				return s;
			}
		}

		/// <summary>Unity's name of a key: "a", "1", "[1]", "enter", "up", "space", "joystick button 0".</summary>
		public static string KeyName(KeyCode k)
		{
			string s = k.ToString();
			if (s.StartsWith("Alpha")) return s.Substring(5);
			if (k == KeyCode.KeypadEnter) return "enter";
			if (s.StartsWith("Keypad")) return "[" + s.Substring(6) + "]";
			if (s.EndsWith("Arrow")) return s.Substring(0, s.Length - 5).ToLower();
			if (s.StartsWith("JoystickButton")) return "joystick button " + s.Substring(14);
			if (s.StartsWith("Left") || s.StartsWith("Right")) return (s.StartsWith("Left") ? "left " : "right ") + s.Substring(s.StartsWith("Left") ? 4 : 5).ToLower();
			return s.ToLower();
		}

		// Host side
		internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
		internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
		internal static void SetAxis(string axis, float value) { axes[axis] = value; }
		internal static void SetJoysticks(string[] names) { joysticks = names; }
		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); lastAxes.Clear();
			foreach (var a in axes) lastAxes[a.Key] = a.Value;
		}
		internal static void Reset() { held.Clear(); EndFrame(); axes.Clear(); lastAxes.Clear(); joysticks = new string[0]; }
	}
}
