// Stand-in for the InControl input library (not its code): a set of player actions, its last input type, rebinding, and saving of bindings.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace InControl
{
	public abstract class PlayerActionSet
	{
		readonly List<PlayerAction> actions = new List<PlayerAction>();
		BindingSourceType lastInputType = BindingSourceType.None;
		int updatedFrame = -1;
		BindingSource replacing;
		int listenFrame;

		protected PlayerActionSet()
		{
			Actions = actions.AsReadOnly();
			ListenOptions = new BindingListenOptions();
			InputManager.Register(this);
		}

		/// <summary>The actions made by CreatePlayerAction, in creation order.</summary>
		public ReadOnlyCollection<PlayerAction> Actions { get; private set; }

		public BindingListenOptions ListenOptions { get; set; }

		/// <summary>The type of the last binding pressed (None until one is).</summary>
		public BindingSourceType LastInputType
		{
			get
			{
				Update();
				return lastInputType;
			}
		}

		internal PlayerAction ListeningAction { get; private set; }

		protected PlayerAction CreatePlayerAction(string name)
		{
			PlayerAction action = new PlayerAction(name, this);
			actions.Add(action);
			return action;
		}

		protected PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negative, PlayerAction positive)
		{
			return new PlayerOneAxisAction(negative, positive);
		}

		/// <summary>Puts every action back to its default bindings.</summary>
		public void Reset()
		{
			foreach (PlayerAction action in actions)
				action.ResetBindings();
		}

		/// <summary>One line per action: "Name:Key:W;Device:Action1".</summary>
		public string Save()
		{
			return string.Join("\n", actions.Select(a => a.Name + ":" + string.Join(";", a.Bindings.Select(Token))));
		}

		/// <summary>Reads what Save wrote. Lines naming no action or not fully readable are skipped.</summary>
		public void Load(string data)
		{
			if (string.IsNullOrEmpty(data))
				return;
			foreach (string line in data.Split('\n'))
			{
				int colon = line.IndexOf(':');
				if (colon < 0)
					continue;
				PlayerAction action = actions.FirstOrDefault(a => a.Name == line.Substring(0, colon));
				List<BindingSource> read = line.Substring(colon + 1).Trim().Split(';').Select(Parse).ToList();
				if (action == null || read.Count == 0 || read.Contains(null))
					continue;
				action.ClearBindings();
				foreach (BindingSource binding in read)
					action.AddBinding(binding);
			}
		}

		static string Token(BindingSource binding)
		{
			KeyBindingSource key = binding as KeyBindingSource;
			if (key != null)
				return "Key:" + key.Control;
			return "Device:" + ((DeviceBindingSource)binding).Control;
		}

		static BindingSource Parse(string token)
		{
			string[] parts = token.Split(':');
			if (parts.Length != 2)
				return null;
			Key key;
			if (parts[0] == "Key" && Enum.TryParse(parts[1], out key) && Enum.IsDefined(key) && key != Key.None)
				return new KeyBindingSource(key);
			InputControlType control;
			if (parts[0] == "Device" && Enum.TryParse(parts[1], out control) && Enum.IsDefined(control) && control != InputControlType.None)
				return new DeviceBindingSource(control);
			return null;
		}

		internal void StartListening(PlayerAction action, BindingSource binding)
		{
			ListeningAction = action;
			replacing = binding;
			listenFrame = Time.frameCount;
		}

		internal void StopListening()
		{
			ListeningAction = null;
			replacing = null;
		}

		/// <summary>Runs once per frame, on the first use of the set or from InputManager.Update.</summary>
		internal void Update()
		{
			if (updatedFrame == Time.frameCount)
				return;
			updatedFrame = Time.frameCount;

			foreach (PlayerAction action in actions)
				foreach (BindingSource binding in action.Bindings)
					if (binding.WasPressed)
						lastInputType = binding.BindingSourceType;

			// Input of the frame the listening started in (the click that started it) is not taken.
			if (ListeningAction != null && Time.frameCount > listenFrame)
				Listen();
		}

		void Listen()
		{
			BindingSource found = Detect();
			if (found == null)
				return;
			PlayerAction action = ListeningAction;
			BindingListenOptions options = ListenOptions;
			if (options.OnBindingFound != null && !options.OnBindingFound(action, found))
				return;
			if (found != replacing)
			{
				BindingSourceRejectionType reason = BindingSourceRejectionType.None;
				if (action.HasBinding(found))
					reason = BindingSourceRejectionType.DuplicateBindingOnAction;
				else if (actions.Any(a => a != action && a.HasBinding(found)))
					reason = BindingSourceRejectionType.DuplicateBindingOnActionSet;
				if (reason != BindingSourceRejectionType.None)
				{
					if (options.OnBindingRejected != null)
						options.OnBindingRejected(action, found, reason);
					return;
				}
			}
			BindingSource replaced = replacing;
			StopListening();
			action.Place(found, replaced, options);
			if (options.OnBindingAdded != null)
				options.OnBindingAdded(action, found);
		}

		/// <summary>The first key (if IncludeKeys) or else gamepad control (if IncludeControllers) that went down this frame.</summary>
		BindingSource Detect()
		{
			if (ListenOptions.IncludeKeys)
				foreach (Key key in Keys.All)
					if (Keys.Down(key))
						return new KeyBindingSource(key);
			if (ListenOptions.IncludeControllers)
			{
				InputDevice device = InputManager.ActiveDevice;
				foreach (InputControlType control in InputDevice.Bindable)
					if (device.GetControl(control).WasPressed)
						return new DeviceBindingSource(control);
			}
			return null;
		}
	}
}
