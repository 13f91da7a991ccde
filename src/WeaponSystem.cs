using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's weapons and the one in hand. An attack throws a ball or the second ball at the
/// clicked point with the fire-throw animation, shoots the laser there, or swings the sword.
/// </summary>
public class WeaponSystem : MonoBehaviour
{
	public static WeaponSystem instance;
	public List<clsWeapon> Weapons = new List<clsWeapon> ();
	public clsWeapon Wepon = new clsWeapon ();

	void Awake ()
	{
		instance = this;
	}

	public void ChangeWeapon (enumWeaponType type, GameObject pickup, bool flag)
	{
		Wepon = Weapons.Find (m => m.WeaponType == type);
	}

	public void Attack (Vector3 mousePos)
	{
		CharacterController ch = CharacterController.instance;
		switch (Wepon.WeaponType) {
		case enumWeaponType.Ball:
			ch.animator.Play (CharacterController.Attack_Fire);
			StartCoroutine (Throw2.Instance.DelayBeforThrow (mousePos, Wepon.FireEffect));
			break;
		case enumWeaponType.Ball2:
			ch.animator.Play (CharacterController.Attack_Fire);
			StartCoroutine (Throw2.Instance.DelayBeforThrow2 (mousePos, Wepon.FireEffect));
			break;
		case enumWeaponType.Lazer:
			StartCoroutine (Throw2.Instance.DelayShootLazer (mousePos));
			break;
		case enumWeaponType.Sword:
			ch.animator.Play (ch.isGrounded ? CharacterController.Attack_sword : CharacterController.Attack_sword_Jump);
			break;
		}
	}
}

/// <summary>
/// A weapon: its type, the animator State that holds it, and its fire effect.
/// </summary>
[System.Serializable]
public class clsWeapon
{
	public enumWeaponType WeaponType;
	public int State;
	public GameObject FireEffect;
}
