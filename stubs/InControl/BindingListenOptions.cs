// Stand-in for the InControl input library (not its code): what listening for a new binding accepts, and its callbacks.
using System;

namespace InControl
{
	public class BindingListenOptions
	{
		public bool IncludeKeys { get; set; } = true;
		public bool IncludeControllers { get; set; } = true;
		/// <summary>Kept for the callers; the stand-in's gamepad always counts as known.</summary>
		public bool IncludeUnknownControllers { get; set; }

		/// <summary>0 means no limit. When reached, the action's first binding is dropped.</summary>
		public int MaxAllowedBindings { get; set; }
		/// <summary>0 means no limit. When reached, the new binding replaces the action's first binding of its type, in place.</summary>
		public int MaxAllowedBindingsPerType { get; set; }

		/// <summary>Called with each binding found; false drops it (listening goes on unless the callback stops it).</summary>
		public Func<PlayerAction, BindingSource, bool> OnBindingFound { get; set; }
		/// <summary>Called after a binding was added; listening has stopped by then.</summary>
		public Action<PlayerAction, BindingSource> OnBindingAdded { get; set; }
		/// <summary>Called when the binding is already on the action or on another action of the set; listening goes on unless the callback stops it.</summary>
		public Action<PlayerAction, BindingSource, BindingSourceRejectionType> OnBindingRejected { get; set; }
	}
}
