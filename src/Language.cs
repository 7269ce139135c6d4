using UnityEngine;

/// <summary>
/// The languages the game offers, numbered as the main menu's language slider (1 to 12).
/// </summary>
public enum Language
{
	English = 1,
	Russian = 2,
	German = 3,
	Portuguese = 4,
	French = 5,
	Dutch = 6,
	Chinese = 7,
	Polish = 8,
	Swedish = 9,
	Spanish = 10,
	Turkish = 11,
	Ukrainian = 12
}
