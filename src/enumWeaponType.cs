/// <summary>
/// Weapon kinds, with none first as the enum's default zero value.
/// </summary>
public enum enumWeaponType
{
	none,
	Ball,
	Ball2,
	Lazer,
	Sword
}
