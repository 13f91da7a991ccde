/*
 * Each frame, sets the playback speed of the chosen clip and cross-fades into it over blendValue
 * seconds. The clip is MANGA_JUMP when isSwitch is set and MANGA_RUN otherwise.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	bool isSwitch=false;
	public float Speed = 1;
	public float blendValue = 0.2f;
	void Start () {
		
	}
	

	void Update () {
		if (isSwitch) {
			this.GetComponent<Animation> ()["MANGA_JUMP"].speed = Speed;
			this.GetComponent<Animation> ().CrossFade ("MANGA_JUMP",blendValue);
			isSwitch = false;
		}
		else {
			this.GetComponent<Animation> ()["MANGA_RUN"].speed = Speed;
			this.GetComponent<Animation> ().CrossFade ("MANGA_RUN",blendValue);
			isSwitch = false;
		}
	}
}
