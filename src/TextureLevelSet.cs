/*
 * Publishes the enabled instance through instance and holds a list of entries that each pair a
 * levelFrom-to-levelTo range with materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureLevelSet : MonoBehaviour {
	public static TextureLevelSet instance;
	public List<clsTextureChange> LevelTexture = new List<clsTextureChange>();
	void OnEnable () {
		instance = this;
	}

}
[System.Serializable]
public class clsTextureChange
{
	public int levelFrom;
	public int levelTo;
	public List<Material> materials = new List<Material> ();
}
