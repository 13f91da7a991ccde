/*
 * Moves a NavMeshAgent-driven character through a queue of target transforms, stopping at each to
 * trigger an eating animation. nutList works as a stack: GoToPoint pushes a target, and GoToNut
 * and DestroyNut use the last entry. Update detects arrival by disabling the agent and firing
 * "eat". The public methods toggle the agent, the held nut object and sounds, and turn the
 * character toward the main camera or an enabled "Cam"-tagged camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Squirrel : MonoBehaviour
{
	public ParticleSystem eatParticle;
	public GameObject nut;
	public AudioClip eatSound;
	public AudioClip[] cheerSounds;
	
	private Transform point;
	private NavMeshAgent agent;
	private Animator anim;
	public List<Transform> nutList;
	private bool isEating;
	private float time;
	public int scorePerNut=1000;

    int cheerType = -1;

	// Use this for initialization
	void Start ()
	{
		// Replaces any list assigned in the inspector, so targets only come from GoToPoint.
		nutList = new List<Transform>();

		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();

		time = Time.time;	
	}
	
	void Update ()
    {
        			
		// Disabling the agent on arrival keeps this check from firing again each frame until
		// another method re-enables it.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("walk") && agent.enabled && agent.remainingDistance < 0.5f)
        {
			anim.SetTrigger("eat");
			anim.SetBool("walking",false);
			agent.enabled=false;
			time=Time.time;
		}

		if(agent.isOnOffMeshLink)
			anim.SetTrigger("jump");
	}

	public void GoToNut()
    {
		// Aims at the newest target and throws if nutList is empty.
		if(agent.enabled)
			agent.SetDestination(nutList[nutList.Count-1].position);		
	}

	public void DestroyNut()
    {
        nutList[nutList.Count-1].gameObject.SetActive(false);			
        nutList.Remove(nutList[nutList.Count-1]);

        // With no targets left, the agent stays disabled and the walking flag is not set.
        if(nutList.Count>0)
        {
            agent.enabled=true;
            anim.SetBool("walking",true);
            agent.SetDestination(nutList[nutList.Count-1].position);	
        }
	}

	public void AppearNut()
    {
		agent.enabled=false;
		nut.SetActive(true);

		if(eatSound)
			GetComponent<AudioSource>().PlayOneShot(eatSound);
	}

	public void DisappearNut()
    {
		nut.SetActive(false);
		agent.enabled=true;
	}

	public void Applause()
    {
		// Needs at least three clips in cheerSounds.
		GetComponent<AudioSource>().PlayOneShot(cheerSounds[0]);
		GetComponent<AudioSource>().PlayOneShot(cheerSounds[2]);
	}

	public void Continue()
    {
		GetComponent<AudioSource>().PlayOneShot(cheerSounds[2]);
	}

    public void Joy()
    {
        GetComponent<AudioSource>().PlayOneShot(cheerSounds[1]);
    }

    public void ReturnIdle()
    {
        cheerType = -1;
        agent.enabled = true;
    }

    public void Eating()
    {
        if(eatParticle)
            eatParticle.Play();

		//函数控制切换主摄像机注视视角
		transform.LookAt(Camera.main?Camera.main.transform.position:SearchActiveCameraPos());
		// Zeroing pitch and roll leaves only a turn about the vertical axis, so a camera overhead
		// does not tilt the body.
		transform.eulerAngles=new Vector3(0,transform.eulerAngles.y,0);
    }

	void GoToPoint(Transform pos)
    {
		nutList.Add(pos);
		time = Time.time;
        anim.SetBool("walking", true);
        agent.enabled=true;
	}

	public void Celebrate()
    {
        // A value of -1 means not celebrating, so repeat calls are ignored until ReturnIdle resets
        // it.
        if(cheerType==-1)
        {
		   //函数控制切换主摄像机注视视角
		   transform.LookAt(Camera.main?Camera.main.transform.position:SearchActiveCameraPos());
		   transform.eulerAngles=new Vector3(0,transform.eulerAngles.y,0);

		   time=Time.time;
		   anim.SetTrigger("cheers");
           // The integer overload excludes the maximum, so cheerType is 0 or 1.
           cheerType = UnityEngine.Random.Range(0,2);
		   anim.SetFloat("cheerType",cheerType);
		   agent.enabled=false;
        }
	}

	    //查询视口中被激活的摄像机（Cam标记）并返回其位置
	Vector3 SearchActiveCameraPos() {
		// Returns the world origin when no tagged camera is enabled.
		Vector3 dir = Vector3.zero;
		GameObject[] obj=GameObject.FindGameObjectsWithTag("Cam");
		foreach(GameObject o in obj) {
			if(o.GetComponent<Camera>().enabled) {
				dir=o.transform.position;
				break;
			}
		}
		return dir;
	}
}
