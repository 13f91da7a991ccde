using UnityEngine;
using System.Collections;

/// <summary>
/// A blast: its pieces are released and pushed away from its centre, then it goes.
/// </summary>
public class ExploationForce : MonoBehaviour
{
	public float force = 500;
	public float lifeTime = 3;

	public IEnumerator Discurect (float delay)
	{
		yield return new WaitForSeconds (delay);
		foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody> ()) {
			rb.isKinematic = false;
			rb.AddForce ((rb.transform.position - transform.position).normalized * force);
		}
		yield return new WaitForSeconds (lifeTime);
		Destroy (gameObject);
	}
}
