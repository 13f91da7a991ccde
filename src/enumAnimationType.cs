/// <summary>
/// Two animation kinds, Run and Falling, valued 0 and 1.
/// </summary>
public enum enumAnimationType
{
	Run,
	Falling
}
