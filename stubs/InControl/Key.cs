// Stand-in for the InControl input library (not its code): keyboard keys and how they map to the engine's key codes.
using System;
using System.Linq;
using UnityEngine;

namespace InControl
{
	public enum Key
	{
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Key0, Key1, Key2, Key3, Key4, Key5, Key6, Key7, Key8, Key9,
		Pad0, Pad1, Pad2, Pad3, Pad4, Pad5, Pad6, Pad7, Pad8, Pad9, PadEnter,
		Escape, Space, Return, Backspace, Tab, Delete,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
	}

	internal static class Keys
	{
		/// <summary>Every key but None, in declaration order (the order listening scans them).</summary>
		internal static readonly Key[] All = ((Key[])Enum.GetValues(typeof(Key))).Where(k => k != Key.None).ToArray();

		/// <summary>Key0 is Alpha0, Pad0 is Keypad0, the other names are the same as KeyCode's.</summary>
		internal static KeyCode ToKeyCode(Key key)
		{
			string s = key.ToString();
			if (s.StartsWith("Key")) s = "Alpha" + s.Substring(3);
			else if (s.StartsWith("Pad")) s = "Keypad" + s.Substring(3);
			KeyCode code;
			return Enum.TryParse(s, out code) ? code : KeyCode.None;
		}

		/// <summary>The name shown to the player: "W", "1", "Num 1", "Space", "Up Arrow".</summary>
		internal static string Name(Key key)
		{
			string s = key.ToString();
			if (s.StartsWith("Key")) return s.Substring(3);
			if (s.StartsWith("Pad")) return "Num " + s.Substring(3);
			return Spaced(s);
		}

		/// <summary>"LeftShift" gives "Left Shift"; "DPad" stays one word.</summary>
		internal static string Spaced(string s)
		{
			string r = "";
			for (int i = 0; i < s.Length; i++)
			{
				if (i > 0 && char.IsUpper(s[i]) && !(s[i] == 'P' && s[i - 1] == 'D'))
					r += " ";
				r += s[i];
			}
			return r;
		}

		internal static bool Down(Key key) { return Input.GetKeyDown(ToKeyCode(key)); }
		internal static bool Held(Key key) { return Input.GetKey(ToKeyCode(key)); }

		/// <summary>Whether the key was held in the previous frame.</summary>
		internal static bool HeldLastFrame(Key key)
		{
			KeyCode code = ToKeyCode(key);
			return !Input.GetKeyDown(code) && (Input.GetKey(code) || Input.GetKeyUp(code));
		}
	}
}
