using UnityEngine;

/// <summary>
/// While blockInputs is true, gameplay input (move, jump, use) is ignored.
/// </summary>
public static class BlockInputs
{
	public static bool blockInputs;
}
