/*
 * Drives the runner through a level or the endless run with text commands and frames, then checks
 * lane and wall changes, jumps, pickups, scoring and how a run ends. Each test first calls Start,
 * which launches the scene and runs one frame, and then issues commands such as "left" or "wait
 * 0.6" through Do. Positions are checked in the x-y plane, where the four walls' centres lie 2.3
 * units from the axis.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using QualatraLevelCompleted;
using static Play;

public class PlayerTests
{
	/// <summary>
	/// Rounds x and y to one decimal place before comparing them, as xUnit's precision overload
	/// does; z is not checked.
	/// </summary>
	static void Near (float x, float y, Vector3 p)
	{
		Assert.Equal (x, p.x, 1);
		Assert.Equal (y, p.y, 1);
	}

	[Fact]
	public void ThreeStepsLeftTurnOntoEachWallInTurn ()
	{
		Start ("endless");
		// From the bottom centre (0, -2.3), the first left goes to the edge lane (-2, -2.3), the
		// second crosses onto the left wall at (-2.3, -2) and the third reaches its centre (-2.3,
		// 0). Each row is the wall that three more lefts reach.
		var walls = new [] {
			new { wall = enumCurrentLanding.Left, x = -2.3f, y = 0f, z = -90f },
			new { wall = enumCurrentLanding.Top, x = 0f, y = 2.3f, z = -180f },
			new { wall = enumCurrentLanding.Right, x = 2.3f, y = 0f, z = 90f },
			new { wall = enumCurrentLanding.Bottom, x = 0f, y = -2.3f, z = 0f }
		};
		foreach (var w in walls) {
			Do ("left", "wait 0.6", "left", "wait 0.6");
			Assert.Equal (w.wall, Player.currentLanding);
			Do ("left", "wait 0.6");
			Near (w.x, w.y, Player.transform.position);
			Assert.Equal (Quaternion.Euler (0, 0, w.z), Player.transform.rotation);
			// Gravity points from the axis toward the wall under the player and has magnitude 12,
			// e.g. (-12, 0, 0) on the left wall.
			Assert.Equal (new Vector3 (w.x, w.y, 0).normalized * 12, Physics.gravity);
			Assert.True (Player.isGrounded);
		}
		Assert.Contains ("Whoosh", Played (Player.gameObject));
	}

	[Fact]
	public void OnTheGroundTheEdgeLaneLeadsToTheNextWallsEdge ()
	{
		Start ("endless");
		Do ("left", "wait 0.6", "left", "wait 0.6");
		Near (-2.3f, -2, Player.transform.position);
		Do ("right", "wait 0.6");
		Assert.Equal (enumCurrentLanding.Bottom, Player.currentLanding);
		Near (-2, -2.3f, Player.transform.position);
	}

	[Fact]
	public void InTheAirTheEdgeLaneLeadsToTheNextWallsCentre ()
	{
		Start ("endless");
		// From the bottom wall's left edge lane, a left steered during the jump lands on the left
		// wall's centre (-2.3, 0) instead of its edge (-2.3, -2).
		Do ("left", "wait 0.6", "jump", "wait 0.1", "left", "wait 1");
		Assert.Equal (enumCurrentLanding.Left, Player.currentLanding);
		Near (-2.3f, 0, Player.transform.position);
	}

	[Fact]
	public void TheSecondJumpGoesOnTheThirdDoesNothingAndLandingResets ()
	{
		Start ("level", "1");
		var body = Player.GetComponent<Rigidbody> ();
		// A first jump sets an upward speed of 6 and a second in the air sets 5, while a third
		// leaves the speed to gravity. Landing within 1.5 s resets the count, so the next jump
		// gives 6 again.
		Do ("jump");
		Assert.Equal (6, body.velocity.y);
		Assert.False (Player.isGrounded);
		Do ("wait 0.2", "jump");
		Assert.Equal (5, body.velocity.y);
		Do ("jump");
		Assert.True (body.velocity.y < 5);
		Do ("wait 1.5");
		Assert.True (Player.isGrounded);
		Assert.Equal (-2.3f, Player.transform.position.y, 2);
		Do ("jump");
		Assert.Equal (6, body.velocity.y);
	}

	[Fact]
	public void CoinsAndDiamondsAddPointsAndTheLastCoinOfAGroupPlaysItsClip ()
	{
		// Both random sources are reset and seeded before the level is built, so the level's items
		// come out the same each time this test runs, with a diamond at Point0.
		MyRandomSystem.RandomRest ();
		Random.InitState (3);
		Start ("level", "1");
		var center = Named ("Point0").GetComponentInChildren<Items> ();
		Assert.Equal (enumItemType.Damon, center.ItemType);
		Do ("wait 1.2");
		// A destroyed object compares equal to null, so this shows the diamond was collected
		// within 1.2 s.
		Assert.True (center == null);
		Assert.Equal (1, Player.DamonCount);
		Assert.Equal (500, GUIEvents.instance.totalPoints);
		Assert.Equal ("500", GUIEvents.instance.PointsText.text);
		// The right lane adds 150 more points. The clips come in order: the diamond, two group
		// coins, then SoGood.
		Do ("right", "wait 1");
		Assert.Equal (650, GUIEvents.instance.totalPoints);
		Assert.Equal (new [] { "Diamond", "GroupCoin", "GroupCoin", "SoGood" }, Played (Player.gameObject));
	}

	[Fact]
	public void AtTheGoalThePlayerGlidesThroughTheGlassAndWins ()
	{
		Start ("level", "1");
		// With 1000 points and 5 diamonds, the expected result is a score of 1000 + 25000 = 26000
		// and 3 stars.
		GUIEvents.instance.totalPoints = 1000;
		Player.DamonCount = 5;
		RunUntil (() => Player.isGameOver, 8);
		Assert.True (MoveStage.Instance.isStopMove);
		Assert.False (Named ("Wall").GetComponent<Collider> ().enabled);
		RunUntil (() => Named ("Pieces").activeSelf, 2);
		Assert.False (Named ("Full").activeSelf);
		Assert.False (Player.dragDall.activeSelf);
		RunUntil (() => Scene.Result ().StartsWith ("Level"), 3);
		Assert.True (LevelCompleted.success);
		Assert.Equal ("Level completed, score " + (GUIEvents.instance.totalPoints + 25000) + ", stars 3", Scene.Result ());
		Assert.Contains ("Cheer", Played (Player.gameObject));
	}

	[Fact]
	public void FewerDiamondsGiveASmallerBonusAndFewerStars ()
	{
		Start ("level", "1");
		GUIEvents.instance.totalPoints = 1000;
		// Each row gives the diamonds and the expected score starting from 1000 points: 0 gives
		// 1000, 1 gives 11000 and 2 gives 21000, so each adds 10000 here. The stars equal the
		// diamond count.
		foreach (var d in new [] { new [] { 0, 1000 }, new [] { 1, 11000 }, new [] { 2, 21000 } }) {
			Player.DamonCount = d [0];
			// WinWithDelay2 is started directly with a zero delay, so the score is stored within
			// 0.04 s without running to the goal.
			Player.StartCoroutine (Player.WinWithDelay2 (0));
			Do ("wait 0.04");
			Assert.Equal (d [1], LevelCompleted.score);
			Assert.Equal (d [0], LevelCompleted.stars);
		}
	}

	[Fact]
	public void RunningIntoTheHoleFallsAndFails ()
	{
		Start ("level", "2");
		// Level 2 holds a Hole block. Running straight on, the game ends within 10 s, and one
		// second later the player has fallen below y -5.
		RunUntil (() => Player.isGameOver, 10);
		Assert.True (MoveStage.Instance.isStopMove);
		Do ("wait 1");
		Assert.StartsWith ("Level failed", Scene.Result ());
		Assert.Contains ("Scream", Played (Player.gameObject));
		Assert.True (Player.transform.position.y < -5);
	}

	[Fact]
	public void AnEnemyThatTouchesThePlayerEndsTheGame ()
	{
		Start ("level", "2");
		// Three lefts steer the player into an enemy. Once the stage stops, the meter count stays
		// fixed over the next 1.9 s.
		Do ("left", "wait 0.6", "left", "wait 0.6", "left");
		RunUntil (() => MoveStage.Instance.isStopMove, 8);
		float meters = MoveStage.Instance.totalMetersTraveld;
		Assert.False (Player.Shadow.activeSelf);
		Do ("wait 1.9");
		Assert.Equal (meters, MoveStage.Instance.totalMetersTraveld);
		Assert.False (LevelCompleted.success);
		Assert.StartsWith ("Level failed", Scene.Result ());
		Assert.Contains ("Ouch", Played (Player.gameObject));
	}

	[Fact]
	public void TheInstructionShowsItsHintForAWhile ()
	{
		Start ("level", "1");
		var hint = Named ("SwipeHint");
		// The hint is visible at 0.6 s and hidden 3 s later.
		Do ("wait 0.6");
		Assert.True (hint.activeSelf);
		Do ("wait 3");
		Assert.False (hint.activeSelf);
	}
}
