using System.Collections.Generic;
using UnityEngine;
using static Scene;

/// <summary>
/// The pre-screen scene as the editor holds it: a runner that leaps through the goal glass, the
/// start screen's timer to the result, a squirrel with two nuts, a walker looking for its basket,
/// a dancer and a ball thrower.
/// </summary>
public static class PreScreenScene
{
	public static void Build ()
	{
		var prefabs = Make ("Prefabs");
		prefabs.SetActive (false);
		var cam = Make ("Main Camera", null, 0, 3, -8, "MainCamera");
		cam.transform.localRotation = Quaternion.Euler (15, 0, 0);
		cam.AddComponent<Camera> ();
		Box (Make ("Floor", null, 0, -0.5f, 20), 40, 1, 60);

		var runner = Make ("Runner");
		runner.AddComponent<Rigidbody> ();
		Box (runner, 0.5f, 1, 0.5f, false, 0.5f);
		Make ("Model", runner).AddComponent<Animator> ();
		var run = runner.AddComponent<PreScreenAnimation> ();
		run.targetJump = Make ("JumpTarget", null, 0, 2, 12).transform;
		run.WinPartical = Make ("Hearts", runner);
		run.WinPartical.SetActive (false);
		Box (Make ("Win", null, 0, 2, 5, "Win"), 4, 4, 0.5f, true);
		Glass (Make ("Goal", null, 0, 2, 0), 9);

		var player = Make ("Player", null, 0, 0, -3, "Player");
		player.AddComponent<AudioSource> ();
		var ch = player.AddComponent<CharacterController> ();
		ch.enabled = false;
		var screen = Make ("StartScreen").AddComponent<StartGameObject> ();
		screen.CH = ch;
		screen.Lg = Make ("Sun").AddComponent<Light> ();
		screen.Clips = Clips ("Welcome");
		Gui (Make ("GUI"), prefabs);

		var squirrel = Make ("Squirrel", null, 6, 0, 0);
		squirrel.AddComponent<NavMeshAgent> ().speed = 3;
		squirrel.AddComponent<Animator> ();
		squirrel.AddComponent<AudioSource> ();
		var sq = squirrel.AddComponent<Squirrel> ();
		sq.nut = Make ("HeldNut", squirrel);
		sq.nut.SetActive (false);
		sq.eatParticle = Make ("Crumbs", squirrel).AddComponent<ParticleSystem> ();
		sq.eatSound = Clip ("Crunch");
		sq.cheerSounds = Clips ("Clap", "Yay", "Cheer").ToArray ();
		squirrel.AddComponent<SquirrelAnimator> ();
		var feeder = Make ("NutFeeder").AddComponent<NutFeeder> ();
		feeder.Squirrel = squirrel;
		feeder.Nuts = new List<Transform> { Make ("Nut1", null, 8, 0, 4).transform, Make ("Nut2", null, 4, 0, 6).transform };

		var walker = Make ("Walker", null, -6, 0, 0);
		walker.AddComponent<NavMeshAgent> ();
		walker.AddComponent<Animator> ();
		var nav = walker.AddComponent<NevMeshMovement> ();
		nav.Target = Make ("Basket", null, -6, 0, 8).transform;
		nav.MainCam = cam;
		nav.Cam2 = Make ("Camera2", null, -6, 3, 12, "MainCamera");
		nav.Cam2.AddComponent<Camera> ();
		nav.Cam2.SetActive (false);

		var dancer = Make ("Dancer", null, 3, 0, 3);
		dancer.AddComponent<Animation> ();
		dancer.AddComponent<Test> ();
		var thrower = Make ("Thrower", null, 0, 0, -6).AddComponent<TestScript2> ();
		thrower.SpawnPoint = Make ("ThrowPoint", thrower.gameObject, 0, 1, 0);
		thrower.Ball = Ball ("Ball", prefabs, "Ball");
	}
}

/// <summary>
/// The caller that hands the squirrel its nuts, the way the squirrel expects them: by message.
/// </summary>
public class NutFeeder : MonoBehaviour
{
	public GameObject Squirrel;
	public List<Transform> Nuts = new List<Transform> ();

	void Start ()
	{
		foreach (var nut in Nuts)
			Squirrel.SendMessage ("GoToPoint", nut);
	}
}

/// <summary>
/// The squirrel's animator controller as the editor holds it: its states, how long the clips run,
/// the animation events they send at their times, and the transitions on the Animator's parameters.
/// </summary>
public class SquirrelAnimator : MonoBehaviour
{
	static readonly (string state, float time, string message)[] events = {
		("walk", 0, "GoToNut"), ("eat", 0.3f, "AppearNut"), ("eat", 0.6f, "Eating"), ("eat", 1.4f, "DisappearNut"),
		("eat", 1.8f, "DestroyNut"), ("done", 0, "Celebrate"), ("cheers0", 0.5f, "Applause"), ("cheers0", 1.9f, "ReturnIdle"),
		("cheers1", 0.5f, "Joy"), ("cheers1", 1, "Continue"), ("cheers1", 1.9f, "ReturnIdle")
	};
	Animator anim;
	public string State = "idle";
	float time;

	void Start ()
	{
		anim = GetComponent<Animator> ();
	}

	void Update ()
	{
		float last = time;
		time += Time.deltaTime;
		string next = null;
		if (anim.GetBool ("eat")) {
			anim.ResetTrigger ("eat");
			next = "eat";
		} else if (anim.GetBool ("cheers")) {
			anim.ResetTrigger ("cheers");
			next = "cheers" + anim.GetFloat ("cheerType");
		} else if (State == "eat" && time >= 2) {
			next = anim.GetBool ("walking") ? "walk" : "done";
		} else if (State.StartsWith ("cheers") && time >= 2 || State == "idle" && anim.GetBool ("walking")) {
			next = State == "idle" ? "walk" : "idle";
		}
		if (next != null) {
			State = next;
			anim.Play (State);
			last = -1;
			time = 0;
		}
		foreach (var e in events)
			if (e.state == State && e.time > last && e.time <= time)
				gameObject.SendMessage (e.message);
	}
}
