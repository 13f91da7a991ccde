/*
 * Runs the game from text commands. Main sets the invariant culture, loads a scene through Start,
 * and then answers each non-blank input line. Command turns a line into key presses or clicks and
 * advances one frame, or runs for some seconds on wait. Status reports on the run, or on the
 * pre-screen props when no MoveStage exists.
 */
using System;
using System.Globalization;
using UnityEngine;
using QualatraLevelCompleted;

/// <summary>
/// Starts the game on the engine stand-in: "endless", "level N" (the default is level 1) or
/// "prescreen". It reads commands from standard input (left, right, jump, click X Y,
/// wait SECONDS, restart) and prints a status line after each.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		// Numbers are printed and parsed with a dot.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start (args);
		Console.WriteLine (Status ());
		string line;
		while ((line = Console.ReadLine ()) != null)
			if (line.Trim () != "")
				Console.WriteLine (Command (line) ? Status () : "unknown command: " + line);
	}

	/// <summary>Registers the scenes and loads the one that the arguments name.</summary>
	public static void Start (params string[] args)
	{
		Engine.Reset ();
		Engine.AddScene ("Game", GameScene.Build);
		Engine.AddScene ("PreScreen", PreScreenScene.Build);
		// Any first word other than "endless" or "prescreen" loads the level-based game.
		string mode = args.Length > 0 ? args [0] : "level";
		GameScene.Endless = mode == "endless";
		// GUIEvents.Start reads this value. For example, "level 3" stores 3. A non-numeric second
		// word makes int.Parse throw.
		PlayerPrefs.SetInt ("Level", args.Length > 1 ? int.Parse (args [1]) : 1);
		Engine.LoadScene (mode == "prescreen" ? "PreScreen" : "Game");
	}

	public static bool Command (string line)
	{
		// Splitting on single spaces means a doubled space yields an empty word, so Number fails
		// and the line counts as unknown.
		string[] w = line.Trim ().Split (' ');
		float x, y;
		switch (w [0]) {
		case "left":
			Engine.Press (KeyCode.LeftArrow);
			break;
		case "right":
			Engine.Press (KeyCode.RightArrow);
			break;
		case "jump":
			Engine.Press (KeyCode.Space);
			break;
		case "click":
			if (!Number (w, 1, out x) || !Number (w, 2, out y))
				return false;
			Engine.Click (x, y);
			break;
		case "wait":
			if (!Number (w, 1, out x))
				return false;
			// Wait returns here without the single Engine.Frame.
			Engine.Run (x);
			return true;
		case "restart":
			((LevelCompleted)UnityEngine.Object.FindObjectsOfType (typeof(LevelCompleted)) [0]).Restart ();
			break;
		default:
			return false;
		}
		Engine.Frame ();
		return true;
	}

	static bool Number (string[] words, int index, out float value)
	{
		value = 0;
		// The value is 0 when the word is missing or does not parse.
		return words.Length > index && float.TryParse (words [index], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	public static string Status ()
	{
		var ch = CharacterController.instance;
		// The pre-screen scene has no MoveStage.
		if (!MoveStage.Instance) {
			var squirrel = (SquirrelAnimator[])UnityEngine.Object.FindObjectsOfType (typeof(SquirrelAnimator));
			var dancer = (Animation[])UnityEngine.Object.FindObjectsOfType (typeof(Animation));
			return string.Format ("t={0:F2} runner={1} glass={2} squirrel={3} {4} walker={5} camera={6} dancer={7} balls={8} result={9}",
				Time.time, Find ("Runner"), Find ("Full") == "-" ? "broken" : "whole", Find ("Squirrel"), squirrel.Length == 0 ? "" : squirrel [0].State,
				Find ("Walker"), Camera.main.name, dancer [0].IsPlaying ("MANGA_RUN") ? "run" : dancer [0].IsPlaying ("MANGA_JUMP") ? "jump" : "-", GameObject.FindGameObjectsWithTag ("Ball").Length, Scene.Result ());
		}
		return string.Format ("t={0:F2} pos={1} wall={2} gravity={3} meters={4:F1} blocks={5} points={6} diamonds={7} weapon={8} result={9}",
			Time.time, ch.transform.position, ch.currentLanding, Physics.gravity, MoveStage.Instance.totalMetersTraveld,
			MoveStage.Instance.Blockes.Count, GUIEvents.instance.totalPoints, ch.DamonCount, WeaponSystem.instance.Wepon.State, Scene.Result ());
	}

	static string Find (string name)
	{
		// Returns the position of the first Transform with that name, or "-" when there is none.
		foreach (var o in UnityEngine.Object.FindObjectsOfType (typeof(Transform)))
			if (o.name == name)
				return ((Transform)o).position.ToString ();
		return "-";
	}
}
