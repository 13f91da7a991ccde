using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One difficulty step of the endless run (used until Points meters) or one level of the
/// level-based run (its starting block, its blocks in order and its end block).
/// </summary>
[System.Serializable]
public class LevelDefuclity
{
	public float Speed;
	public float MaxSpeed;
	public float jumpPower;
	public float Points;
	public List<GameObject> BlockPreFabs = new List<GameObject> ();
	public GameObject StartingBlock;
	public GameObject EndBlock;
}
