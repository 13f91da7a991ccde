using UnityEngine;

/// <summary>
/// The laser's pellet: flies to To at Speed, then goes.
/// </summary>
public class DummyBall : MonoBehaviour
{
	public Vector3 To;
	public float Speed;

	void Update ()
	{
		transform.position = Vector3.MoveTowards (transform.position, To, Speed * Time.deltaTime);
		if (transform.position == To) {
			Destroy (gameObject);
		}
	}
}
