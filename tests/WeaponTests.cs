/*
 * Checks the weapons picked up on level 1 and what a click does with each, along with the level's
 * set pieces: a crate, blasts, monsters and props. Each pickup starts the level afresh, steers
 * into a lane and waits until WeaponSystem holds that weapon, so the first test takes its four
 * weapons on four separate runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class WeaponTests
{
	/// <summary>Starts level 1 and runs the lane of that weapon's pickup until it is in hand.</summary>
	static void PickUp (enumWeaponType type, params string[] steps)
	{
		Start ("level", "1");
		Do (steps);
		// Waits up to 4 s for the weapon. The animator's State integer equals the enum value only
		// after one more frame.
		RunUntil (() => WeaponSystem.instance.Wepon.WeaponType == type, 4);
		Assert.Contains ("Pickup", Played (Player.gameObject));
		Engine.Frame ();
		Assert.Equal ((int)type, Player.animator.GetInteger ("State"));
	}

	static bool Playing (string state)
	{
		return Player.animator.GetCurrentAnimatorStateInfo (0).IsName (state);
	}

	[Fact]
	public void EachWeaponIsPickedUpInItsLaneAndAttacksAtTheClickedPoint ()
	{
		// A click plays the throw and attaches a fire effect to the hand. The ball starts with
		// every axis frozen, is released within 3 s more than 5 units further on in z, and then
		// keeps moving forward.
		PickUp (enumWeaponType.Ball, "left");
		Do ("click 400 300", "wait 0.1");
		Assert.True (Playing ("FireThrow"));
		Assert.Equal (Named ("Hand").transform, Named ("FireEffect(Clone)").transform.parent);
		var ball = Named ("Ball(Clone)").GetComponent<Rigidbody> ();
		float z = ball.transform.position.z;
		Assert.Equal (RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, ball.constraints);
		RunUntil (() => ball.constraints == RigidbodyConstraints.None, 3);
		Assert.True (ball.transform.position.z > z + 5);
		Do ("wait 0.04");
		Assert.True (ball.velocity.z > 0);

		PickUp (enumWeaponType.Ball2, "right");
		Do ("click 400 300", "wait 0.1");
		Assert.True (Playing ("FireThrow"));
		Assert.NotNull (Named ("Ball2(Clone)"));

		PickUp (enumWeaponType.Lazer, "left", "left", "left");
		Do ("click 400 300", "wait 0.04");
		var line = WeaponSystem.instance.GetComponent<Throw2> ().lineRender;
		Assert.True (line.gameObject.activeSelf);
		Assert.Equal (10, Vector3.Distance (line.GetPosition (0), line.GetPosition (1)), 3);
		var pellet = Named ("Pellet(Clone)");
		Assert.NotNull (pellet);
		Do ("wait 0.4");
		Assert.False (line.gameObject.activeSelf);
		Assert.True (pellet == null);

		PickUp (enumWeaponType.Sword, "right", "right", "right");
		Do ("click 400 300");
		Assert.True (Playing ("Attack_sword"));
		// A click during a jump plays the jumping sword attack instead.
		Do ("jump", "click 400 300");
		Assert.True (Playing ("Attack_sword_with_jump"));
	}

	[Fact]
	public void AClickedCrateIsHitByItsBallAndExplodes ()
	{
		Start ("level", "1");
		var crate = Named ("Crate");
		// A click at (400, 306), a little lower than the throw point, hits the crate. Within 0.5 s
		// an ExplodeBall is spawned, the crate and Shard are hidden and Target shows.
		Do ("click 400 306", "wait 0.5");
		Assert.NotNull (Named ("ExplodeBall(Clone)"));
		Assert.False (crate.activeSelf);
		Assert.False (Named ("Shard").activeSelf);
		Assert.True (Named ("Target").activeSelf);
	}

	[Fact]
	public void BlastsGoOffWhenThePlayerRunsThroughTheirTriggers ()
	{
		Start ("level", "1");
		var blasts = Engine.objects.Where (g => g.name == "Blast" && g.activeInHierarchy).ToList ();
		Assert.Equal (2, blasts.Count);
		// A blast has gone off once its pieces' bodies stop being kinematic; this waits up to 8 s
		// for both blasts.
		RunUntil (() => blasts.All (b => !b.GetComponentInChildren<Rigidbody> ().isKinematic), 8);
		Do ("wait 0.5");
		foreach (var b in blasts) {
			// The side pieces, one unit off the centre, are pushed out to the walls.
			var pieces = b.GetComponentsInChildren<Rigidbody> ();
			Assert.True (pieces [0].transform.position.x < -1.5f && pieces [2].transform.position.x > 1.5f);
		}
		Do ("wait 2.6");
		// Another 2.6 s later, both blast objects are destroyed.
		Assert.All (blasts, b => Assert.True (b == null));
	}

	[Fact]
	public void MonstersTakeTurnsThroughTheWholeList ()
	{
		Start ("level", "1");
		var monsters = Named ("Monsters").GetComponent<MonsterBlast> ().monsters;
		var shown = new List<int> ();
		// Records each change of the active monster over 500 frames. The list is shown in order
		// and then starts again at index 0, leaving four smoke clones.
		for (int frame = 0; frame < 500; frame++) {
			int active = monsters.FindIndex (m => m.activeSelf);
			if (active >= 0 && (shown.Count == 0 || shown.Last () != active))
				shown.Add (active);
			Engine.Frame ();
		}
		Assert.Equal (new [] { 0, 1, 2, 3, 0 }, shown);
		Assert.Equal (4, Engine.objects.Count (g => g.name == "Smoke(Clone)"));
		// A list of one shows its creature again after each blast.
		var solo = Object.Instantiate (monsters [0]);
		var holder = new GameObject ("Solo");
		holder.AddComponent<MonsterBlast> ().monsters.Add (solo);
		// Activating the holder starts its MonsterBlast. The single creature must first be hidden
		// and then shown again.
		holder.SetActive (true);
		RunUntil (() => !solo.activeSelf, 2);
		RunUntil (() => solo.activeSelf, 2);
	}

	[Fact]
	public void PropsActOnceWhenThePlayerComesNear ()
	{
		Start ("level", "1");
		var figure = Named ("Figure");
		var animal = Named ("Animal");
		// The active walls carry two textures, Moss and Stone, compared here by their distinct
		// names.
		var textures = Engine.objects.Where (g => g.name == "Wall" && g.activeInHierarchy).Select (g => g.GetComponent<Renderer> ().material.GetTexture ("_MainTex").name);
		Assert.Equal (new [] { "Moss", "Stone" }, textures.Distinct ().OrderBy (n => n));
		// The figure's renderer is enabled once the player comes near, with StandUp set, and 0.2 s
		// later a puff is parented to the figure.
		RunUntil (() => figure.GetComponent<MeshRenderer> ().enabled, 6);
		Assert.True (figure.GetComponent<Animator> ().GetBool ("StandUp"));
		Do ("wait 0.2");
		Assert.Equal (figure.transform, Named ("Puff(Clone)").transform.parent);
		// The animal plays Moo just once, and a single puff exists at the end, so each prop acted
		// only once.
		RunUntil (() => Played (animal).Length > 0, 2);
		Do ("wait 1");
		Assert.Equal (new [] { "Moo" }, Played (animal));
		Assert.Single (Engine.objects, g => g.name == "Puff(Clone)");
	}
}
