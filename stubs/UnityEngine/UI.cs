// Stand-in for the Unity engine's UI (not Unity's code): events, canvases, texts, images, buttons, sliders and
// selection, as state that the scripts read and change; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Listeners called in the order they were added.</summary>
	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) { listeners.Add(a); }
		public void RemoveListener(UnityAction a) { listeners.Remove(a); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) { listeners.Add(a); }
		public void RemoveListener(UnityAction<T0> a) { listeners.Remove(a); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in listeners.ToArray()) a(v); }
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { public int sortingOrder; public string sortingLayerName = "Default"; }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string content = "";
		public virtual string text { get { return content; } set { content = value ?? ""; } }
		public Font font = Resources.GetBuiltinResource<Font>("Arial.ttf");
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}

	public struct Navigation
	{
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode;
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
	}

	/// <summary>Anything that can be selected; moves go to the explicit neighbours.</summary>
	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler, IMoveHandler
	{
		public bool interactable = true;
		/// <summary>
		/// The default mode here is Explicit, so moves go only to the selectOn fields; Unity's
		/// default Navigation is Automatic, which picks neighbours by position.
		/// </summary>
		public Navigation navigation = new Navigation { mode = Navigation.Mode.Explicit };
		public SpriteState spriteState;
		/// <summary>Whether this is the selected object (state for the host to read).</summary>
		public bool selected { get; private set; }

		public bool IsInteractable()
		{
			if (!interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && !g.interactable) return false;
			}
			return true;
		}

		static Selectable Usable(Selectable s) { return s != null && s.IsActive() && s.IsInteractable() ? s : null; }
		public Selectable FindSelectableOnUp() { return Usable(navigation.selectOnUp); }
		public Selectable FindSelectableOnDown() { return Usable(navigation.selectOnDown); }
		public Selectable FindSelectableOnLeft() { return Usable(navigation.selectOnLeft); }
		public Selectable FindSelectableOnRight() { return Usable(navigation.selectOnRight); }

		public virtual void Select()
		{
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public virtual void OnSelect(BaseEventData eventData) { selected = true; }
		public virtual void OnDeselect(BaseEventData eventData) { selected = false; }

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable next = null;
			switch (eventData.moveDir)
			{
				case MoveDirection.Up: next = FindSelectableOnUp(); break;
				case MoveDirection.Down: next = FindSelectableOnDown(); break;
				case MoveDirection.Left: next = FindSelectableOnLeft(); break;
				case MoveDirection.Right: next = FindSelectableOnRight(); break;
			}
			if (next != null) eventData.selectedObject = next.gameObject;
		}
	}

	public class Button : Selectable, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		void Press() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	/// <summary>A horizontal slider: left and right moves change its value, up and down navigate.</summary>
	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue;
		public float maxValue = 1f;
		public bool wholeNumbers;
		float current;

		public float value
		{
			get { return wholeNumbers ? Mathf.Round(current) : current; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.Round(v);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}

		public override void OnMove(AxisEventData eventData)
		{
			float step = wholeNumbers ? 1 : (maxValue - minValue) * 0.1f;
			// Left and right always change the value here; Unity's Slider takes its axis from its
			// direction, so a vertical one changes on up and down.
			if (eventData.moveDir == MoveDirection.Left && IsInteractable()) value -= step;
			else if (eventData.moveDir == MoveDirection.Right && IsInteractable()) value += step;
			else base.OnMove(eventData);
		}
	}

	public class ContentSizeFitter : UIBehaviour
	{
	}

	public class Shadow : UIBehaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
	}
}
