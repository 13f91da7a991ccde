/*
 * Holds only a public vertical offset, offsetY, defaulting to -1, with no behaviour of its own.
 */
using UnityEngine;

public class PositionHelper : MonoBehaviour
{
    public float offsetY=-1.0f;
      
}
