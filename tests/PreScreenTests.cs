/*
 * Runs the start screen and checks its scripted scenes: a runner leaping through glass, a squirrel
 * eating nuts, a walker reaching its basket, a dancer's animation, a thrown ball, and the result
 * that appears after some seconds. Each test starts the scene afresh, finds objects by name and
 * uses RunUntil to wait, with a time limit, for a state before checking what follows.
 */
using UnityEngine;
using Xunit;
using static Play;

public class PreScreenTests
{
	[Fact]
	public void TheRunnerLeapsThroughTheGlassAndRunsOn ()
	{
		Start ("prescreen");
		var runner = Named ("Runner");
		var body = runner.GetComponent<Rigidbody> ();
		var animator = runner.GetComponentInChildren<Animator> ();
		Assert.Equal (25, animator.speed);
		// Gravity is off during the leap. IsWin is already set then, and the hearts appear within
		// the next 1.1 s.
		RunUntil (() => !body.useGravity, 2);
		Assert.True (animator.GetBool ("IsWin"));
		Assert.False (Named ("Hearts").activeSelf);
		Do ("wait 1.1");
		Assert.True (Named ("Hearts").activeSelf);
		// Once the glass shows its pieces, gravity is back and the glass collider is off. In one
		// more second the runner moves over 4 units forward in z while staying at y 0.
		RunUntil (() => Named ("Pieces").activeSelf, 2);
		Assert.True (body.useGravity);
		Assert.False (Named ("Glass").GetComponent<Collider> ().enabled);
		float z = runner.transform.position.z;
		Do ("wait 1");
		Assert.True (runner.transform.position.z > z + 4);
		Assert.Equal (0, runner.transform.position.y, 1);
	}

	[Fact]
	public void TheStartScreenShowsTheResultAfterFiveSeconds ()
	{
		Start ("prescreen");
		Assert.Equal (LightShadows.None, Named ("Sun").GetComponent<Light> ().shadows);
		Assert.Equal (new [] { "Welcome" }, Played (Named ("Player")));
		// The result is still "-" after 5.9 s of waiting and is set by 6.1 s, with score 0 and no
		// stars.
		Do ("wait 5.9");
		Assert.Equal ("-", Scene.Result ());
		Do ("wait 0.2");
		Assert.EndsWith ("score 0, stars 0", Scene.Result ());
	}

	[Fact]
	public void TheSquirrelEatsTheNewestNutFirstThenTheOtherThenCelebrates ()
	{
		Start ("prescreen");
		var squirrel = Named ("Squirrel");
		var controller = squirrel.GetComponent<SquirrelAnimator> ();
		GameObject nut1 = Named ("Nut1"), nut2 = Named ("Nut2");
		// Nut2 is eaten first while Nut1 stays, and at that moment the squirrel is within 0.5
		// units of Nut2.
		RunUntil (() => !nut2.activeSelf, 5);
		Assert.True (nut1.activeSelf);
		Assert.True (Vector3.Distance (squirrel.transform.position, nut2.transform.position) < 0.5f);
		RunUntil (() => !nut1.activeSelf, 6);
		RunUntil (() => controller.State.StartsWith ("cheers"), 2);
		RunUntil (() => controller.State == "idle", 3);
		string[] played = Played (squirrel);
		// Of the four clips, the first two are Crunch and the last is Cheer; the third is not
		// checked.
		Assert.Equal (new [] { "Crunch", "Crunch" }, played [0..2]);
		Assert.Equal ("Cheer", played [played.Length - 1]);
		Assert.Equal (4, played.Length);
		Assert.True (Named ("Crumbs").GetComponent<ParticleSystem> ().isPlaying);
		Assert.False (Named ("HeldNut").activeSelf);
		Assert.True (squirrel.GetComponent<NavMeshAgent> ().enabled);
	}

	[Fact]
	public void TheWalkerFindsItsBasketAndHandsOverToTheSecondCamera ()
	{
		Start ("prescreen");
		var walker = Named ("Walker");
		var animator = walker.GetComponent<Animator> ();
		Assert.True (animator.GetBool ("walking"));
		// The walker sets NutsFounded within 3 s while less than 4.3 units from the basket. Then,
		// 1.6 s later, both are hidden and Camera2 is the main camera.
		RunUntil (() => animator.GetBool ("NutsFounded"), 3);
		Assert.True (Vector3.Distance (walker.transform.position, Named ("Basket").transform.position) < 4.3f);
		Do ("wait 1.6");
		Assert.False (walker.activeSelf);
		Assert.False (Named ("Basket").activeSelf);
		Assert.Equal ("Camera2", Camera.main.name);
	}

	[Fact]
	public void TheDancerCrossFadesToItsRunEveryFrame ()
	{
		Start ("prescreen");
		var dance = Named ("Dancer").GetComponent<Animation> ();
		// The jump clip is cross-faded in at once, yet after 0.02 s the run clip plays again at
		// speed 1.
		dance.CrossFade ("MANGA_JUMP", 0);
		Do ("wait 0.02");
		Assert.True (dance.IsPlaying ("MANGA_RUN"));
		Assert.Equal (1, dance ["MANGA_RUN"].speed);
	}

	[Fact]
	public void AClickThrowsABallTowardThePointHit ()
	{
		Start ("prescreen");
		// A click at screen point (400, 300) spawns a ball. After 0.02 s it flies forward faster
		// than 100 in z and moves downward.
		Do ("click 400 300");
		var ball = Named ("Ball(Clone)").GetComponent<Rigidbody> ();
		Assert.Equal (255, ball.solverIterationCount);
		Do ("wait 0.02");
		Assert.True (ball.velocity.z > 100 && ball.velocity.y < 0);
	}
}
