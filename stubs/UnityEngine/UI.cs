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
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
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
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
		public void CrossFadeColor(Color c, float duration, bool ignoreTimeScale, bool useAlpha) { color = c; }
	}

	public abstract class MaskableGraphic : Graphic { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Text : MaskableGraphic
	{
		string content = "";
		public virtual string text { get { return content; } set { content = value ?? ""; } }
		public Font font = Resources.GetBuiltinResource<Font>("Arial.ttf");
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool supportRichText = true;
		public bool resizeTextForBestFit;
		public float lineSpacing = 1;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public bool preserveAspect;
		public float fillAmount = 1f;
	}

	public class RawImage : MaskableGraphic { public Texture texture; }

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
		public Navigation navigation = new Navigation { mode = Navigation.Mode.Explicit };
		public SpriteState spriteState;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		/// <summary>Whether this is the selected object (state for the host to read).</summary>
		public bool selected { get; private set; }

		public bool IsInteractable()
		{
			if (!interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && !g.interactable) return false;
				if (g != null && g.ignoreParentGroups) break;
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

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		void Press() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class Toggle : Selectable, ISubmitHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(on); } }
		public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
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
		public float normalizedValue { get { return maxValue == minValue ? 0 : (value - minValue) / (maxValue - minValue); } }

		public override void OnMove(AxisEventData eventData)
		{
			float step = wholeNumbers ? 1 : (maxValue - minValue) * 0.1f;
			if (eventData.moveDir == MoveDirection.Left && IsInteractable()) value -= step;
			else if (eventData.moveDir == MoveDirection.Right && IsInteractable()) value += step;
			else base.OnMove(eventData);
		}
	}

	public class Scrollbar : Selectable { public float value, size = 1; }

	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }
		public FitMode horizontalFit, verticalFit;
	}

	public class Mask : UIBehaviour { }

	public class Shadow : UIBehaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance = new Vector2(1, -1);
		public bool useGraphicAlpha = true;
	}

	public class Outline : Shadow { }
}
