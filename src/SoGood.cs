using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the last coin of a group: the other coins, and the clips played when all of them were taken.
/// </summary>
public class SoGood : MonoBehaviour
{
	public List<GameObject> Coins = new List<GameObject> ();
	public List<AudioClip> SoGoodClip = new List<AudioClip> ();
}
