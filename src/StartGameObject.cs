/*
 * Turns off shadows on Lg and plays a random clip on the character's AudioSource when the
 * "SoundsActive" preference (default 1) is 1. After 5 seconds it starts CH's WinWithDelay2
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartGameObject : MonoBehaviour {
	public CharacterController CH;
	public Light Lg;
	public List<AudioClip> Clips =new List<AudioClip>();
	void Start () {
		
		Lg.shadows = LightShadows.None;

		StartCoroutine (StartTheGameOverPrefab ());

        if (PlayerPrefs.GetInt("SoundsActive",1) == 1)
        {
			if (Clips.Count != 0) {
				CharacterController.instance.GetComponent<AudioSource> ().PlayOneShot (Clips [Random.Range (0, Clips.Count)]);
			}
		}
	}

	IEnumerator StartTheGameOverPrefab()
	{
		yield return new WaitForSeconds (5f);
        StartCoroutine(CH.WinWithDelay2(1));
	}

}
