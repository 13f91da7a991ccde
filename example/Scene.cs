using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QualatraLevelCompleted;

/// <summary>
/// Helpers for building a scene the way the editor holds it: plain boxes, no art.
/// </summary>
public static class Scene
{
	public static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	public static BoxCollider Box (GameObject g, float sx, float sy, float sz, bool trigger = false, float cy = 0)
	{
		var b = g.AddComponent<BoxCollider> ();
		b.size = new Vector3 (sx, sy, sz);
		b.center = new Vector3 (0, cy, 0);
		b.isTrigger = trigger;
		return b;
	}

	public static AudioClip Clip (string name) { return new AudioClip { name = name }; }
	public static List<AudioClip> Clips (params string[] names) { return new List<string> (names).ConvertAll (Clip); }

	/// <summary>A plain ball that a script throws.</summary>
	public static GameObject Ball (string name, GameObject parent, string tag)
	{
		var b = Make (name, parent, 0, 0, 0, tag);
		b.AddComponent<Rigidbody> ();
		Box (b, 0.3f, 0.3f, 0.3f);
		return b;
	}

	/// <summary>The goal glass: whole, and its broken pieces hidden until it breaks.</summary>
	public static GlassFull Glass (GameObject parent, float z)
	{
		var g = Make ("Glass", parent, 0, 0, z, "Feg");
		Box (g, 4.6f, 4.6f, 0.2f);
		var glass = g.AddComponent<GlassFull> ();
		glass.FullGlass = Make ("Full", g);
		glass.BrokenGlass = Make ("Pieces", g);
		glass.BrokenGlass.SetActive (false);
		return glass;
	}

	/// <summary>The points counter and the named prefabs, with the "Win" result among them.</summary>
	public static void Gui (GameObject owner, GameObject prefabs)
	{
		owner.AddComponent<GUIEvents> ().PointsText = Make ("Points", owner).AddComponent<Text> ();
		var win = Make ("Win", prefabs);
		win.AddComponent<LevelCompleted> ().ResultText = win.AddComponent<Text> ();
		owner.AddComponent<ReferenceObject> ()._refObjets.Add (new clsRefObject { RefName = "Win", Obj = win });
	}

	/// <summary>The text of the result screen, once it is up.</summary>
	public static string Result ()
	{
		var results = Object.FindObjectsOfType (typeof(LevelCompleted));
		return results.Length == 0 ? "-" : ((LevelCompleted)results [0]).ResultText.text;
	}
}
