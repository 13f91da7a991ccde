using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Prefabs that scripts look up by name, such as the "Win" result.
/// </summary>
public class ReferenceObject : MonoBehaviour
{
	public static ReferenceObject Instance;
	public List<clsRefObject> _refObjets = new List<clsRefObject> ();

	void Awake ()
	{
		Instance = this;
	}
}

[System.Serializable]
public class clsRefObject
{
	public string RefName;
	public GameObject Obj;
}
