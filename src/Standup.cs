/*
 * Hidden until the player comes within distance. It then fires the "StandUp" animator trigger,
 * shows its MeshRenderer if one exists, and 0.1 seconds later spawns EffectPrefab parented to
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Standup : MonoBehaviour {
	public Collider _collider;
	public GameObject EffectPrefab;
	public GameObject EffectSpawnPoint;
	public float distance = 5;
	bool isCheck = true;
	void Start () {
		
		
	}
	

	void Update () {
		if (!isCheck)
			return;
		if (Vector3.Distance (CharacterController.instance.transform.position, transform.position) < distance) {
		
			// Clearing isCheck first makes the stand-up happen only once.
			isCheck = false;

			GetComponent<Animator> ().SetTrigger ("StandUp");
			if (GetComponent<MeshRenderer> ())
				GetComponent<MeshRenderer> ().enabled = true;
			StartCoroutine (SpawnEffect ());
		}


	}

	IEnumerator SpawnEffect()
	{
		yield return new WaitForSeconds (0.1f);
		if (EffectPrefab) {
			GameObject g = Instantiate (EffectPrefab, EffectSpawnPoint.transform.position, transform.rotation);
			g.transform.parent = transform;
		}
	}




}
