/// <summary>
/// The wall the player runs on; gravity points into it.
/// </summary>
public enum enumCurrentLanding
{
	Bottom,
	Top,
	Left,
	Right
}
