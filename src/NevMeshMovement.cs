/*
 * Walks this object toward Target with its NavMeshAgent every frame while the walking animation
 * plays. On arrival it sets NutsFounded and stops; after 1.5 seconds it switches from MainCam to
 * Cam2 and hides both Target and itself.
 */
using UnityEngine;
using System.Collections;

public class NevMeshMovement : MonoBehaviour {
    public Transform Target;
    public CharacterController Cha;

    public GameObject MainCam;
    public GameObject Cam2;

    [HideInInspector]
    public bool isFinish;
	// Use this for initialization
	void Start () {
        GetComponent<Animator>().SetBool("walking", true);
	}
	
	// Update is called once per frame
	void Update () {
	    if(isFinish)
        {
            return;
        }
        GetComponent<NavMeshAgent>().SetDestination(Target.transform.position);
        // Squared distance, so 18 means about 4.24 units; setting isFinish keeps the coroutine
        // from starting twice.
        float dis = (transform.position - Target.position).sqrMagnitude;
        if (dis < 18)
        {
            GetComponent<Animator>().SetBool("NutsFounded", true);
            isFinish = true;
            StartCoroutine(ChangeCam());

        }


	}
    IEnumerator ChangeCam()
    {
        yield return new WaitForSeconds(1.5f);
        MainCam.SetActive(false);
        Cam2.SetActive(true);
        Target.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
