// Stand-in for the Unity engine (not Unity's code): game objects, their components, activation and look-ups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		/// <summary>Every object of the running scenes, in creation order (prefabs are not here).</summary>
		internal static readonly List<GameObject> live = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keep;
		internal bool isPrefab;
		internal bool awake;
		Transform tr;

		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when a tag that is not defined
		/// in the tag manager is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] types) : this(name, false)
		{
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			tr = rect ? new RectTransform() : new Transform();
			Attach(tr);
			live.Add(this);
			if (EngineHost.building == 0) awake = true;
		}

		internal void Attach(Component c)
		{
			// A UI component turns the transform into a RectTransform, as its RequireComponent does.
			if (c is UnityEngine.UI.Graphic && !(tr is RectTransform)) ToRectTransform();
			c.owner = this;
			components.Add(c);
		}

		void ToRectTransform()
		{
			RectTransform rect = new RectTransform();
			rect.CopyLocal(tr);
			rect.owner = this;
			components[components.IndexOf(tr)] = rect;
			if (tr.parentTr != null) tr.parentTr.children[tr.parentTr.children.IndexOf(tr)] = rect;
			rect.parentTr = tr.parentTr;
			foreach (Transform child in tr.children) { child.parentTr = rect; rect.children.Add(child); }
			tr = rect;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was == activeInHierarchy || !awake) return;
			foreach (GameObject go in Hierarchy(true))
			{
				if (!go.activeInHierarchy && value) continue;
				EngineHost.ActivationChanged(go, value);
			}
		}

		/// <summary>This object and its descendants, depth first.</summary>
		internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in tr.children.ToArray())
				foreach (GameObject g in c.gameObject.Hierarchy(includeInactive))
					yield return g;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			// A particle system comes with its own renderer.
			if (c is ParticleSystem) AddComponent<ParticleSystemRenderer>();
			if (awake && activeInHierarchy) EngineHost.WakeComponent(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type t)
		{
			return Hierarchy(false).Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Hierarchy(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
		public Component[] GetComponentsInChildren(Type t) { return GetComponentsInChildren(t, false); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			return Hierarchy(includeInactive).SelectMany(g => g.GetComponents(t)).ToArray();
		}
		/// <summary>
		/// Unity skips inactive objects here unless told to include them; this stub also returns
		/// components of inactive objects and their parents.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !c.Equals(null)) return c;
			}
			return default(T);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		/// <summary>Calls the method on every script of this object that has it; an inactive object gets none.</summary>
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && EngineHost.Call((MonoBehaviour)c, method, value, true)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// The Unity 4 shortcuts
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		static IEnumerable<GameObject> Active() { return live.Where(g => g.activeInHierarchy && !g.isPrefab); }

		/// <summary>An active object by name, or by a path "a/b" from a root.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in Active().Where(g => g.tr.parent == null && g.name == parts[0]))
				{
					Transform t = root.tr;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Active().FirstOrDefault(g => g.name == name);
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }
	}
}
