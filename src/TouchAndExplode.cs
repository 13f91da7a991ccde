/*
 * Declares a component whose Start, Update and OnMouseDown handlers are empty.
 */
using UnityEngine;

public class TouchAndExplode : MonoBehaviour {

	void Start () {
		
	}
    
	void Update () {
		
	}

	void OnMouseDown()
	{
	}
}
