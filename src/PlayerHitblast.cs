/*
 * Starts EF's Discurect coroutine with 0 when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class PlayerHitblast : MonoBehaviour
{
    public ExploationForce EF;
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
            StartCoroutine(EF.Discurect(0));
        }
    }
}
