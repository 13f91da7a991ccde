/*
 * Keeps PreviousItems in a static list that outlives this component. Start clears the list unless
 * isRestarted was set; in that case it consumes the flag and sets isReload instead.
 */
using AntiLagForAllEffects;
using System.Collections.Generic;
using UnityEngine;

public class PreviosSpawnItems : MonoBehaviour
{
    public static PreviosSpawnItems Instance;

    public static List<clsPreviosItem> PreviousItems = new List<clsPreviosItem>();
    public static bool isRestarted = false;
    public bool isReload;

    private void Start()
    {
        Instance = this;
        if (isRestarted)
        {
            isRestarted = false;
            isReload = true;
        }
        else
        {
            PreviousItems.Clear();
        }
    }
}
