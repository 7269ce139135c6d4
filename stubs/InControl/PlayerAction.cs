// Stand-in for the InControl input library (not its code): a named player action bound to keys and gamepad controls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace InControl
{
	public class PlayerAction
	{
		readonly List<BindingSource> bindings = new List<BindingSource>();
		readonly List<BindingSource> defaults = new List<BindingSource>();

		internal PlayerAction(string name, PlayerActionSet owner)
		{
			Name = name;
			Owner = owner;
			Bindings = bindings.AsReadOnly();
		}

		public string Name { get; private set; }
		public PlayerActionSet Owner { get; private set; }

		/// <summary>The bindings in the order they were added; a rebinding takes the place of the one it replaces.</summary>
		public ReadOnlyCollection<BindingSource> Bindings { get; private set; }

		public void AddDefaultBinding(Key key) { AddDefaultBinding(new KeyBindingSource(key)); }
		public void AddDefaultBinding(InputControlType control) { AddDefaultBinding(new DeviceBindingSource(control)); }

		public void AddDefaultBinding(BindingSource binding)
		{
			if (!defaults.Contains(binding))
				defaults.Add(binding);
			AddBinding(binding);
		}

		public bool AddBinding(BindingSource binding)
		{
			if (binding == null || bindings.Contains(binding))
				return false;
			bindings.Add(binding);
			return true;
		}

		public void ClearBindings() { bindings.Clear(); }

		public void ResetBindings()
		{
			bindings.Clear();
			bindings.AddRange(defaults);
		}

		/// <summary>The strongest binding, 0..1.</summary>
		public float Value
		{
			get
			{
				Owner.Update();
				return bindings.Count == 0 ? 0f : bindings.Max(b => b.Value);
			}
		}

		public bool IsPressed
		{
			get
			{
				Owner.Update();
				return bindings.Any(b => b.IsPressed);
			}
		}

		/// <summary>True on the frame the action goes from released to pressed.</summary>
		public bool WasPressed
		{
			get
			{
				Owner.Update();
				return bindings.Any(b => b.WasPressed) && !bindings.Any(b => b.WasPressedLastFrame);
			}
		}

		public bool IsListeningForBinding
		{
			get
			{
				Owner.Update();
				return Owner.ListeningAction == this;
			}
		}

		/// <summary>Waits, from the next frame on, for a key or control to bind (see BindingListenOptions).</summary>

		/// <summary>As ListenForBinding; a new binding of the same type as this one takes its place.</summary>
		public void ListenForBindingReplacing(BindingSource binding) { Owner.StartListening(this, binding); }

		public void StopListeningForBinding()
		{
			if (Owner.ListeningAction == this)
				Owner.StopListening();
		}

		internal bool HasBinding(BindingSource binding) { return bindings.Contains(binding); }

		/// <summary>Puts a found binding in place: over the replaced one, or over the first one of its type when the per-type limit is reached, else at the end.</summary>
		internal void Place(BindingSource found, BindingSource replacing, BindingListenOptions options)
		{
			BindingSourceType type = found.BindingSourceType;
			int index = -1;
			if (replacing != null && replacing.BindingSourceType == type)
				index = bindings.IndexOf(replacing);
			if (index < 0 && options.MaxAllowedBindingsPerType > 0 && bindings.Count(b => b.BindingSourceType == type) >= options.MaxAllowedBindingsPerType)
				index = bindings.FindIndex(b => b.BindingSourceType == type);
			if (index >= 0)
			{
				bindings[index] = found;
				return;
			}
			if (options.MaxAllowedBindings > 0 && bindings.Count >= options.MaxAllowedBindings)
				bindings.RemoveAt(0);
			bindings.Add(found);
		}
	}
}
