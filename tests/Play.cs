using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts the example's scenes the way the program does, and finds what they hold.</summary>
static class Play
{
	public static CharacterController Player { get { return CharacterController.instance; } }

	public static void Start (params string[] args)
	{
		Program.Start (args);
		Engine.Frame ();
	}

	public static void Do (params string[] commands)
	{
		foreach (var c in commands)
			Assert.True (Program.Command (c));
	}

	/// <summary>The newest object of that name, active or not.</summary>
	public static GameObject Named (string name)
	{
		return Engine.objects.LastOrDefault (g => g.name == name);
	}

	public static string[] Played (GameObject g)
	{
		return g.GetComponent<AudioSource> ().played.Select (c => c.name).ToArray ();
	}

	public static void RunUntil (Func<bool> done, float seconds)
	{
		for (float t = 0; !done (); t += Engine.deltaTime) {
			Assert.True (t < seconds, "not reached in " + seconds + " s");
			Engine.Frame ();
		}
	}
}
