// Stand-in for the InControl input library (not its code): an axis made of two opposite player actions.
using System;

namespace InControl
{
	public class PlayerOneAxisAction
	{
		readonly PlayerAction negative;
		readonly PlayerAction positive;

		internal PlayerOneAxisAction(PlayerAction negative, PlayerAction positive)
		{
			this.negative = negative;
			this.positive = positive;
		}

		/// <summary>-1 (negative action fully pressed) to +1 (positive action fully pressed).</summary>
		public float Value { get { return Math.Max(-1f, Math.Min(1f, positive.Value - negative.Value)); } }
	}
}
