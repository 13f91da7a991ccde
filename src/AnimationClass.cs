/// <summary>
/// One entry of the player's animation list in the Inspector.
/// </summary>
[System.Serializable]
public class AnimationClass
{
}
