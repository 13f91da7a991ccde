using UnityEngine;

/// <summary>
/// The glass at the goal. Broken, it shows its pieces and no longer blocks.
/// </summary>
public class GlassFull : MonoBehaviour
{
	public GameObject FullGlass;
	public GameObject BrokenGlass;

	public void BlastGlass ()
	{
		GetComponent<Collider> ().enabled = false;
		FullGlass.SetActive (false);
		BrokenGlass.SetActive (true);
	}
}
