// Stand-in for the InControl input library (not its code): the gamepad controls.
namespace InControl
{
	public enum InputControlType
	{
		None,
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton,
		RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		LeftTrigger, RightTrigger, LeftBumper, RightBumper,
		Action1, Action2, Action3, Action4,
		Back, Start, Select, Command,
		LeftStickX, LeftStickY, RightStickX, RightStickY, DPadX, DPadY
	}
}
