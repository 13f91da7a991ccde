/*
 * Moves a spawned ball straight toward Target, then hands it to physics with a flat push. The ball
 * is destroyed after ballStayTime seconds, or when it hits a "Feg"-tagged collider. Until the ball
 * comes within 2 units of Target, or touches a collider not tagged "Player", Update moves its
 * transform directly. Either event frees the Rigidbody, applies the push once and sets
 * IsStopMoveToTarget, so the push never repeats.
 */
using UnityEngine;
using System.Collections;

public class BallScript : MonoBehaviour {

	public float speed;
	public Vector3 Target;
	public Vector3 direction;
	bool IsStopMoveToTarget;
	public GameObject Partical;
	public GameObject HitEffect;
	public bool isBall2 = false;
	public float speed2 = 3000;
    public float ballStayTime = 6;
    void OnEnable()
	{
		if (Partical)
			Instantiate (Partical, transform.position, Quaternion.identity); 
	}

	void Start () {

		// Freezing position keeps gravity and collisions from moving the ball while Update steers
		// the transform by hand.
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		StartCoroutine (DestroyerBall ());
		// Start reads CharacterController.instance, so the ball must not be spawned before that
		// instance is assigned.
		transform.rotation = CharacterController.instance.transform.rotation;
	}

	void Update () {
		if (!IsStopMoveToTarget) {
			// MoveTowards never overshoots: with speed 60 at 60 frames per second, the ball
			// advances 1 unit per frame and then stops on Target.
			transform.position = Vector3.MoveTowards (transform.position, Target, Time.deltaTime * speed);



            if (Vector3.Distance(transform.position, Target) < 2f)
            {
                GetComponent<Rigidbody> ().constraints =  RigidbodyConstraints.None;
                // Zeroing y flattens the push. For example, a direction of (0, 0.6, 0.8) becomes
                // (0, 0, 0.8), so with speed2 3000 the force is 2400 along z.
                direction.y = 0;
                GetComponent<Rigidbody> ().AddForce (direction * speed2);
				IsStopMoveToTarget = true;
			}
		}
	}
	void OnTriggerEnter(Collider other)
	{
		
	}
	void OnCollisionEnter(Collision collision)
	{
		if (!IsStopMoveToTarget && collision.collider.tag!="Player") {
			
			GetComponent<Rigidbody> ().constraints =  RigidbodyConstraints.None;
            direction.y = 0;
            GetComponent<Rigidbody> ().AddForce (direction * speed2);
			IsStopMoveToTarget = true;
			if (HitEffect) {
				Instantiate (HitEffect, collision.contacts[0].point, Quaternion.identity); 
			}

		}

		if (collision.collider.tag == "Feg") {
			Destroy (gameObject);
		}
	}

	IEnumerator DestroyerBall()
	{
		yield return new WaitForSeconds (ballStayTime);
		Destroy (gameObject);
	}

}
