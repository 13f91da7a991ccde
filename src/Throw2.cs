/*
 * Turns a screen position into shots aimed at this object's own collider. DelayBeforThrow and
 * DelayBeforThrow2 wait 0.05 seconds, then spawn Ball or Ball2 at SpawnPoint. They give its
 * BallScript the hit point and the normalized direction, which BallScript uses to fly there and
 * then push on. DelayShootLazer draws a beam from GunSpawnPoint for 0.34 seconds and sends a Dummy
 * along it. BallisticVel computes a 45-degree launch velocity toward a target.
 */
using UnityEngine;
using System.Collections;

public class Throw2 : MonoBehaviour {
	public static Throw2 Instance;
	public GameObject SpawnPoint;
	public GameObject GunSpawnPoint;
	public GameObject Ball;
	public GameObject Ball2;
    public LineRenderer lineRender;
    public GameObject Dummy;
    public float throwPower = 5000;
	public float LazerBeemDistance = 10;

	void Start () {
		Instance = this;
	}


	void Update () {
		
	}

	public IEnumerator DelayBeforThrow(Vector3 MousePos,GameObject FireEffect = null)
	{
		yield return new WaitForSeconds (0.05f);

		Ray ray = Camera.main.ScreenPointToRay(MousePos);
		RaycastHit hit;

		// Collider.Raycast tests only this object's collider, so clicks that miss it spawn
		// nothing.
		if(GetComponent<Collider>().Raycast (ray,out hit,Mathf.Infinity))
		{
			
			Vector3 dir = (hit.point-SpawnPoint.transform.position);
			dir.Normalize();
			GameObject go = Instantiate(Ball,SpawnPoint.transform.position, Quaternion.identity);
			go.GetComponent<BallScript> ().Target = hit.point;
			go.GetComponent<BallScript> ().direction = dir;
			if (FireEffect) {
				GameObject FE = Instantiate(FireEffect,SpawnPoint.transform.position, Quaternion.identity);
				// Parenting the fire effect to SpawnPoint makes it follow the spawn point as it
				// moves.
				FE.transform.parent = SpawnPoint.transform;
			}

		}
	}
	public IEnumerator DelayBeforThrow2(Vector3 MousePos,GameObject FireEffect = null)
	{
		yield return new WaitForSeconds (0.05f);

		Ray ray = Camera.main.ScreenPointToRay(MousePos);
		RaycastHit hit;

		if(GetComponent<Collider>().Raycast (ray,out hit,Mathf.Infinity))
		{
			
			Vector3 dir = (hit.point-SpawnPoint.transform.position);
			dir.Normalize();
			GameObject go = Instantiate(Ball2,SpawnPoint.transform.position, Quaternion.identity);
			go.GetComponent<BallScript> ().Target = hit.point;
			go.GetComponent<BallScript> ().direction = dir;
			if (FireEffect) {
				GameObject FE = Instantiate(FireEffect,SpawnPoint.transform.position, Quaternion.identity);
				FE.transform.parent = SpawnPoint.transform;
			}

		}
	}


	public IEnumerator DelayShootLazer(Vector3 MousePos)
	{
		yield return new WaitForSeconds (0.00f);

		Ray ray = Camera.main.ScreenPointToRay(MousePos);
		RaycastHit hit;

		if(GetComponent<Collider>().Raycast (ray,out hit,Mathf.Infinity))
		{

			Vector3 dir = (hit.point-GunSpawnPoint.transform.position);
			dir.Normalize();

            lineRender.SetPosition(0, GunSpawnPoint.transform.position);
            // The beam always has length LazerBeemDistance along the aim, whatever the distance to
            // the hit point.
            lineRender.SetPosition(1, GunSpawnPoint.transform.position + dir * LazerBeemDistance);
            lineRender.gameObject.SetActive(true);

            GameObject bm = Instantiate(Dummy, GunSpawnPoint.transform.position, Quaternion.identity);
            bm.GetComponent<DummyBall>().To = GunSpawnPoint.transform.position + dir * LazerBeemDistance;
            bm.GetComponent<DummyBall>().Speed = 80;

		}
        // The beam is hidden after the wait even when the raycast missed.
        yield return new WaitForSeconds(0.34f);
        lineRender.gameObject.SetActive(false);

	}



	Vector3 BallisticVel(Vector3 target)
	{
		//So range equation can work, everything must be on a flat plane
		//to discover initial velocity, then we can just convert 
		//back to a 3d direction vector with magnitude of initial velocity

		Vector3 dir = target - SpawnPoint.transform.position;  // get target direction
		float h = dir.y;                           // get height difference
		dir.y = 0;                                 // retain only the horizontal direction
		float dist = dir.magnitude;                // get horizontal distance
		// Setting y equal to the horizontal distance makes the elevation exactly 45 degrees.
		dir.y = dist;                              // set dir to the elevation angle.
		dist += h;                                 // correct for different heights
		// At 45 degrees the range is v squared over g. For a level target 10 units away with g
		// 9.81, vel is the square root of 98.1, about 9.9. If dist plus h is negative, Sqrt
		// returns NaN.
		float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude);
		return vel * dir.normalized;
	}

}
