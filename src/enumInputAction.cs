/// <summary>
/// InPuts sets left, rihgt or jump; none is the default value 0.
/// </summary>
public enum enumInputAction
{
	none,
	left,
	rihgt,
	jump
}
