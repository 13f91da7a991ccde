using UnityEngine;
using System.Collections;

/// <summary>
/// A tutorial hint shown for a while when the player runs through it.
/// </summary>
public class Instruction : MonoBehaviour
{
	public GameObject Hint;
	public float ShowTime = 3;

	public IEnumerator isStart ()
	{
		Hint.SetActive (true);
		yield return new WaitForSeconds (ShowTime);
		Hint.SetActive (false);
	}
}
