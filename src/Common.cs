using UnityEngine;

public class Common
{
	/// <summary>
	/// True when every axis of a and b is within tolerance.
	/// </summary>
	public static bool ComapreVecter3 (Vector3 a, Vector3 b, float tolerance)
	{
		return Mathf.Abs (a.x - b.x) <= tolerance && Mathf.Abs (a.y - b.y) <= tolerance && Mathf.Abs (a.z - b.z) <= tolerance;
	}
}
