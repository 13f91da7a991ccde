/*
 * Spawns a Ball at BallSpawnPoint and pushes it toward a point, either on request or toward this
 * object when it is clicked. When a "Ball"-tagged collider hits this object, it moves the
 * ExploderObject to the contact point and calls Explode on it.
 */
using UnityEngine;

public class Explode : MonoBehaviour {
	public ExploderObject Exploder;
	public GameObject Ball;
	public GameObject BallSpawnPoint;
	public static Explode Instance;
	public float ballTrowSpeed = 20;

	void Start () {
		Instance = this;
	}


	void Update () {
		
	}

	public void ThrowBall(Vector3 pos)
	{
		
		GameObject go = Instantiate(Ball, BallSpawnPoint.transform.position, Quaternion.identity);
        Vector3 dir = pos - go.transform.position;
        // Normalizing the direction makes the force ballTrowSpeed whatever the distance to the
        // target.
        go.GetComponent<Rigidbody>().AddForce(dir.normalized * ballTrowSpeed);
	}

	void OnMouseDown()
	{
		ThrowBall (transform.position);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag == "Ball") {
			Exploder.transform.position = collision.contacts [0].point;
			Exploder.GetComponent<ExploderObject> ().Explode ();
		}
	}


}
