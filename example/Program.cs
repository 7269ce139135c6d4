using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Starts the game as its host would: registers the scenes and loads the first. Then each line of standard
/// input is a key to press for one frame (a KeyCode name: DownArrow, Return, Escape, D) or a number of seconds to let
/// pass; after each, the UI texts that changed and the selected object are printed. End of input or
/// Application.Quit ends it.</summary>
public static class Program
{
	static string scene;
	static string selected;
	static Dictionary<Text, string> shown = new Dictionary<Text, string>();

	public static void Main(string[] args)
	{
		Debug.echo = false;
		Scenes.Register();
		EngineHost.Start(Scenes.First);
		Show();
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			float seconds;
			KeyCode key;
			if (line == "" || line.StartsWith("#")) continue;
			if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) EngineHost.Run(seconds);
			else if (Enum.TryParse(line, true, out key)) EngineHost.Tap(key);
			else { Console.WriteLine("? type a key name (DownArrow, UpArrow, LeftArrow, RightArrow, Return, Escape, D...) or seconds"); continue; }
			Console.WriteLine("> " + line);
			Show();
		}
		if (Application.quitting) Console.WriteLine("(the game quit)");
	}

	/// <summary>Prints the scene when it changed, each visible text that appeared, changed or went, and the selection.</summary>
	static void Show()
	{
		if (Application.loadedLevelName != scene) Console.WriteLine("[scene " + (scene = Application.loadedLevelName) + "]");
		var now = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.color.a > 0).ToDictionary(t => t, t => t.text);
		foreach (var t in now)
		{
			string old;
			if (!shown.TryGetValue(t.Key, out old) || old != t.Value) Console.WriteLine("  " + Path(t.Key.transform) + ": \"" + t.Value + "\"");
		}
		var gone = shown.Keys.Where(t => t != null && !now.ContainsKey(t)).Select(t => Path(t.transform)).ToList();
		if (gone.Count > 0) Console.WriteLine("  hidden: " + string.Join(", ", gone));
		shown = now;
		var es = UnityEngine.EventSystems.EventSystem.current;
		string sel = es == null || es.currentSelectedGameObject == null ? "-" : Describe(es.currentSelectedGameObject);
		Console.WriteLine("  selected: " + sel);
	}

	static string Describe(GameObject go)
	{
		string s = Path(go.transform);
		Slider slider = go.GetComponent<Slider>();
		if (slider != null) s += " = " + slider.value;
		Transform check = go.transform.Find("Checkmark");
		if (check != null) s += check.gameObject.activeSelf ? " [x]" : " [ ]";
		if (go.GetComponent<Selectable>() != null && !go.GetComponent<Selectable>().interactable) s += " (locked)";
		return s;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
