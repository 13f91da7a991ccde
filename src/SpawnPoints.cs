using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A place on a level block and the item prefabs that may appear there.
/// </summary>
public class SpawnPoints : MonoBehaviour
{
	public List<GameObject> Items = new List<GameObject> ();
}
