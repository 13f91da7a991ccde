/// <summary>
/// The player's lane: each wall of the square tunnel has a centre lane and two edge lanes.
/// </summary>
public enum enumPos
{
	none,
	Bottom,
	BottomLeft,
	BottomRight,
	Left,
	LeftLeft,
	LeftRigt,
	Top,
	TopLeft,
	TopRight,
	Right,
	RightLeft,
	RigitRight
}
