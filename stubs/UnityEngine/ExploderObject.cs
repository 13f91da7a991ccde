// Stand-in for the Exploder plug-in's ExploderObject. It cuts no meshes: Explode() deactivates the
// active objects tagged "Exploder" within Radius of this object's position.
using UnityEngine;

public class ExploderObject : MonoBehaviour
{
	public float Radius = 10;

	public void Explode ()
	{
		foreach (var g in GameObject.FindGameObjectsWithTag ("Exploder"))
			if (Vector3.Distance (g.transform.position, transform.position) <= Radius)
				g.SetActive (false);
	}
}
