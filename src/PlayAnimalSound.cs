/*
 * Plays AnimalSound once when the player from CharacterController.instance first comes close, but
 * only if the SoundsActive preference, which defaults to 1, is 1.
 */
using UnityEngine;
using AntiLagForAllEffects;

public class PlayAnimalSound : MonoBehaviour
{

    public AudioClip AnimalSound;
    float distance;
    CharacterController CH;
    bool isFinish;
    // Use this for initialization
    void Start()
    {
        // An int from 10 to 19 compared against a squared distance, so the trigger radius is about
        // 3.2 to 4.4 units.
        distance = Random.Range(10, 20);
        CH = CharacterController.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFinish)
        {
            return;
        }
        float dis = (CH.transform.position - transform.position).sqrMagnitude;
        if (dis < distance)
        {
            if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 &&AnimalSound)
            {
                GetComponent<AudioSource>().PlayOneShot(AnimalSound);
            }
            isFinish = true;
        }
    }
}
