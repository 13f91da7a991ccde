using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A collectable or an enemy on the track. The player collects coins and diamonds; an enemy that
/// touches the player ends the game.
/// </summary>
public class Items : MonoBehaviour
{
	public enumItemType ItemType;
	public int CoinsGain;
	public AudioClip Clip;
	public List<AudioClip> ClipList = new List<AudioClip> ();

	void OnTriggerEnter (Collider other)
	{
		if (ItemType == enumItemType.Enemies && other.tag == "Player") {
			EventDelegateS.GameLoss ();
		}
	}
}
