/*
 * Moves a character along its forward axis each frame until it enters a trigger tagged Win. It
 * then glides toward targetJump with gravity off, plays the IsWin animation and shows WinPartical
 * one second later. Hitting a collider tagged Feg blasts that glass through its GlassFull
 * component and sends the character forward again under gravity.
 */
using UnityEngine;
using System.Collections;

public class PreScreenAnimation : MonoBehaviour
{
    public Transform targetJump;
    public GameObject WinPartical;
    public float movingSpeed = 5;
    bool isNotMove;
    public float SpeedFactor = 0.2f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!isNotMove)
        {
            transform.position += transform.forward * movingSpeed * Time.deltaTime;
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, targetJump.transform.position, movingSpeed * Time.deltaTime);
        }

        UpdateSpeed();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Win")
        {
            isNotMove = true;
            transform.GetComponentInChildren<Animator>().SetBool("IsWin",true);
            GetComponent<Rigidbody>().useGravity = false;
            StartCoroutine(StartHart());
        }
    }
    IEnumerator StartHart()
    {
        yield return new WaitForSeconds(1.0f);
        WinPartical.SetActive(true);
    }
       void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag=="Feg")
        {
            collision.collider.GetComponent<GlassFull>().BlastGlass();
            isNotMove = false;
            GetComponent<Rigidbody>().useGravity = true;
            
        }
    }
    public void UpdateSpeed()
    {
        // Animator speed is movingSpeed divided by SpeedFactor; the defaults 5 and 0.2 give 25.
        float AnimSpeedDependingOnSpeed = 1 / SpeedFactor * movingSpeed;
        transform.GetComponentInChildren<Animator>().speed = AnimSpeedDependingOnSpeed;
    }
}
