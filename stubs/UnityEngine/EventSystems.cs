// Stand-in for the Unity engine's event system (not Unity's code): the selected object, events sent to handlers,
// and the standalone input module (arrow keys move the selection, Submit clicks it).
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }

	public enum MoveDirection { Left, Up, Right, Down, None }

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		readonly EventSystem system;
		public BaseEventData(EventSystem eventSystem) { system = eventSystem; }
		public GameObject selectedObject
		{
			get { return system != null ? system.currentSelectedGameObject : null; }
			set { if (system != null) system.SetSelectedGameObject(value, this); }
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
		public MoveDirection moveDir;
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);
		public static EventFunction<ISubmitHandler> submitHandler { get { return (h, d) => h.OnSubmit(d); } }
		public static EventFunction<ISelectHandler> selectHandler { get { return (h, d) => h.OnSelect(d); } }
		public static EventFunction<IDeselectHandler> deselectHandler { get { return (h, d) => h.OnDeselect(d); } }
		public static EventFunction<IMoveHandler> moveHandler { get { return (h, d) => h.OnMove((AxisEventData)d); } }

		/// <summary>Sends the event to every active, enabled handler on the object; false when there was none.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled).ToList();
			foreach (T h in handlers) functor(h, eventData);
			return handlers.Count > 0;
		}
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject firstSelectedGameObject;
		public bool sendNavigationEvents = true;
		GameObject selected, lastSelected;

		public GameObject currentSelectedGameObject { get { return selected; } }
		/// <summary>The object selected before the current one.</summary>
		public GameObject lastSelectedGameObject { get { return lastSelected; } }

		public void SetSelectedGameObject(GameObject go) { SetSelectedGameObject(go, new BaseEventData(this)); }
		/// <summary>
		/// Unity guards this call and logs an error when a select or deselect handler tries to
		/// select again; this stub has no guard, so such a handler re-enters here.
		/// </summary>
		public void SetSelectedGameObject(GameObject go, BaseEventData data)
		{
			if (go == selected) return;
			GameObject old = selected;
			if (old != null) { lastSelected = old; ExecuteEvents.Execute(old, data, ExecuteEvents.deselectHandler); }
			selected = go;
			if (go != null) ExecuteEvents.Execute(go, data, ExecuteEvents.selectHandler);
		}

		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }
		void Start() { if (firstSelectedGameObject != null && selected == null) SetSelectedGameObject(firstSelectedGameObject); }

		void Update()
		{
			BaseInputModule module = GetComponents<BaseInputModule>().FirstOrDefault(m => m.isActiveAndEnabled);
			if (module != null) module.Process();
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
		public abstract void Process();
	}

	public class StandaloneInputModule : BaseInputModule
	{

		/// <summary>
		/// Unity's module reads the Horizontal and Vertical axes with repeat delays and also sends
		/// cancel, pointer and touch events; this stub reacts only to an arrow key or Submit
		/// pressed this frame.
		/// </summary>
		public override void Process()
		{
			EventSystem system = eventSystem;
			GameObject target = system.currentSelectedGameObject;
			if (!system.sendNavigationEvents || target == null) return;
			MoveDirection dir = Input.GetKeyDown(KeyCode.UpArrow) ? MoveDirection.Up
				: Input.GetKeyDown(KeyCode.DownArrow) ? MoveDirection.Down
				: Input.GetKeyDown(KeyCode.LeftArrow) ? MoveDirection.Left
				: Input.GetKeyDown(KeyCode.RightArrow) ? MoveDirection.Right : MoveDirection.None;
			if (dir != MoveDirection.None)
			{
				ExecuteEvents.Execute(target, new AxisEventData(system) { moveDir = dir }, ExecuteEvents.moveHandler);
				return;
			}
			if (Input.GetButtonDown("Submit")) ExecuteEvents.Execute(target, new BaseEventData(system), ExecuteEvents.submitHandler);
		}
	}
}
