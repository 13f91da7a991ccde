using UnityEngine;

/// <summary>
/// The prefab spawned where this monster leaves.
/// </summary>
public class SpawnAtDestroyer : MonoBehaviour
{
	public GameObject G;
}
