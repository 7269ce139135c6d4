// Stand-in for the Unity engine (not Unity's code): what is drawn, as state only (no rendering): renderers,
// sprites, materials, particles, animation, cameras, fonts, the immediate GUI and the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width = 64, height = 64; }

	/// <summary>A blank placeholder image with a name.</summary>
	public class Sprite : Object
	{
		public static Sprite Create(string name) { return new Sprite { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor(string n, Color c) { values[n] = c; if (n == "_Color") color = c; }
		public Color GetColor(string n) { object v; return values.TryGetValue(n, out v) ? (Color)v : color; }
		public void SetFloat(string n, float f) { values[n] = f; }
		public float GetFloat(string n) { object v; return values.TryGetValue(n, out v) ? (float)v : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}


	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool loop = true;
		public bool enableEmission = true;
		public float emissionRate = 10;
		public float startSize = 1, startSpeed = 5, startLifetime = 5, duration = 5, playbackSpeed = 1;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		bool playing;
		public bool isPlaying { get { return playing; } }
		internal void Wake() { if (playOnAwake) playing = true; }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		public void Pause() { playing = false; }
	}

	public class ParticleSystemRenderer : Renderer { }

	public class LensFlare : Behaviour
	{
		public float brightness = 1, fadeSpeed = 3;
		public Color color = Color.white;
	}

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; }

	/// <summary>Legacy animation: Play marks it playing (there are no curves).</summary>
	public class Animation : Behaviour
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public bool Play() { playing = true; return true; }
		public void Stop() { playing = false; }
	}

	public class RuntimeAnimatorController : Object { }

	/// <summary>An animator as a store of parameters: what is set is kept and read back (there is no state machine;
	/// animation events are sent by the host).</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetTrigger(string n) { parameters[n] = true; }
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && v is bool && (bool)v; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) && v is float ? (float)v : 0f; }
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public void Play(string state) { parameters["state:" + state] = true; }
		/// <summary>Whether a trigger was set and not reset (for the host to read).</summary>
		public bool IsTriggered(string n) { return GetBool(n); }
	}

	/// <summary>A camera: orthographic projection sums only; nothing is drawn.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float depth;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null && o.GetComponent<Camera>().enabled);
				return g != null ? g.GetComponent<Camera>() : null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> builtin = new Dictionary<string, Object>();

		/// <summary>A file of the game's Resources folder (beside the program), found by its path without the
		/// extension.</summary>
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
		public static Object Load(string path, Type type)
		{
			if (type != typeof(TextAsset) && type != typeof(Object)) return null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
		public static T GetBuiltinResource<T>(string path) where T : Object
		{
			Object o;
			if (!builtin.TryGetValue(path, out o))
				builtin[path] = o = (T)Activator.CreateInstance(typeof(T), true);
			o.name = Path.GetFileNameWithoutExtension(path);
			return (T)o;
		}
		/// <summary>Every object of the type, active or not.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var found = GameObject.live.SelectMany(g => g.components.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToList();
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public class GUIStyle { public string name; public GUIStyle() { } public GUIStyle(string n) { name = n; } }
	public class GUISkin : Object { }

	/// <summary>The immediate GUI: Button is true when the host clicked inside its Rect during OnGUI; what Label
	/// drew this frame is kept for the host to read.</summary>
	public static class GUI
	{
		internal static Vector2? click, pressed;
		public static GUISkin skin;
		public static int depth;
		public static Color color = Color.white;
		public static bool enabled = true;
		/// <summary>The labels drawn by the last OnGUI pass, newest last.</summary>
		public static readonly List<string> labels = new List<string>();
		public static bool Button(Rect r, string text) { return Button(r, text, (GUIStyle)null); }
		public static bool Button(Rect r, string text, string style) { return Button(r, text, (GUIStyle)null); }
		public static bool Button(Rect r, string text, GUIStyle style) { return pressed.HasValue && r.Contains(pressed.Value); }
		public static bool Button(Rect r, Texture image) { return Button(r, "", (GUIStyle)null); }
		public static void Label(Rect r, string text) { labels.Add(text); }
		public static void Label(Rect r, string text, string style) { labels.Add(text); }
		public static void Label(Rect r, string text, GUIStyle style) { labels.Add(text); }
	}
}
