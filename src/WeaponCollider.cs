/*
 * Weapon pickup. The first collision with a "Player"-tagged collider switches the weapon through
 * WeaponSystem and, when the "SoundsActive" preference is 1, plays a random clip on the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponCollider : MonoBehaviour {

	public enumWeaponType weponType;
	bool isWpChange = false;
	public List<AudioClip> clip = new List<AudioClip>();
	void OnCollisionEnter(Collision collision)
	{
		if (isWpChange)
			return;
		if (collision.collider.tag == "Player") {
			// Setting isWpChange first ignores all later contacts, so one pickup never changes the
			// weapon twice.
			isWpChange = true;
			WeaponSystem.instance.ChangeWeapon (weponType, gameObject, false);
			// Without braces, this condition guards only the PlayOneShot call, not the particle
			// stopping that follows.
			if (clip.Count!=0 && PlayerPrefs.GetInt("SoundsActive",1)==1)
				
			CharacterController.instance.GetComponent<AudioSource> ().PlayOneShot (clip [Random.Range (0, clip.Count)]);
			// GetComponentsInChildren also returns systems on this object, so every particle
			// effect of the pickup stops.
			ParticleSystem[] pss = gameObject.GetComponentsInChildren<ParticleSystem> ();

			if (gameObject.GetComponent<ParticleSystem> ())
				gameObject.GetComponent<ParticleSystem> ().Stop ();
			foreach (var item in pss) {
				item.Stop ();
			}
		}
	}
}
