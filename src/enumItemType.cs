/// <summary>
/// Item kinds; Items ends the game only for Enemies touching the Player.
/// </summary>
public enum enumItemType
{
	Coin,
	Enemies,
	SpacailItems,
	Damon
}
