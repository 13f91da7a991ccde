using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterBlast : MonoBehaviour {
	
	public List<GameObject> monsters = new List<GameObject> ();

	public float waitFor = 1.3f;
	int indx;
	GameObject mon;

	// Use this for initialization
	void Start () {
		int i = Random.Range (0, monsters.Count);
		monsters [indx].SetActive (true);
		mon = monsters [indx];
		indx = (indx + 1) % monsters.Count;
		StartCoroutine (Destroyee ());
	}

	IEnumerator Destroyee()
	{
		yield return new WaitForSeconds (waitFor);

		var g = Instantiate (mon.GetComponent<SpawnAtDestroyer>().G, mon.transform.position, mon.transform.rotation);
		g.SetActive(true);
		mon.SetActive (false);
		yield return new WaitForSeconds (1f);

		int i = Random.Range (0, monsters.Count);
		monsters [indx].SetActive (true);
		mon = monsters [indx];
		// Each pass starts the next one, so a creature is swapped every waitFor plus one second.
		StartCoroutine (Destroyee());
		indx++;
		// Index wraps at the end of the list, so every entry is shown in turn.
		if (indx >= monsters.Count) 
		{
			indx = 0;
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
