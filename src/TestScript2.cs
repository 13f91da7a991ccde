/*
 * On each left click, casts a ray from the main camera through the mouse. If the ray hits any
 * collider, it spawns a Ball at SpawnPoint and pushes it toward the hit point.
 */
using UnityEngine;

public class TestScript2 : MonoBehaviour {

	public GameObject SpawnPoint;
	public GameObject Ball;
	public float force = 2000;
	void Start () {
		
	}


	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);


			if(Physics.Raycast (ray,out hit))
			{
				
				GameObject go = Instantiate(Ball,SpawnPoint.transform.position, Quaternion.identity);
                go.GetComponent<Rigidbody>().solverIterationCount = 255;
                Vector3 dir = hit.point - go.transform.position;
                // The direction is not normalized, so the push grows with distance. A hit 10 units
                // away with force 2000 gives a force of 20000.
                go.GetComponent<Rigidbody>().AddForce(dir * force);


            }
		}

	}
}
