using UnityEngine;
using AntiLagForAllEffects;

/// <summary>
/// Fills a level block's spawn points with items. A restarted level gets the same items again.
/// </summary>
public class StageBuilderHelper : MonoBehaviour
{
	public void LoadData (int index)
	{
		SpawnPoints[] points = GetComponentsInChildren<SpawnPoints> ();
		for (int i = 0; i < points.Length; i++) {
			clsPreviosItem item = PreviosSpawnItems.PreviousItems.Find (m => m.BlockIndex == index && m.SpawnPointIndex == i);
			if (!PreviosSpawnItems.Instance.isReload || item == null) {
				item = new clsPreviosItem ();
				item.BlockIndex = index;
				item.SpawnPointIndex = i;
				item.ItemIndex = MyRandomSystem.GetRandomNumber (0, points [i].Items.Count, points [i].name);
				PreviosSpawnItems.PreviousItems.Add (item);
			}
			GameObject G = Instantiate (points [i].Items [item.ItemIndex], points [i].transform.position, points [i].transform.rotation);
			G.transform.parent = points [i].transform;
		}
	}
}
