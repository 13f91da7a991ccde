/*
 * Builds the game scene's objects in code. Build first creates the inactive "Prefabs" root that
 * the helper methods parent things under, then the player and camera, the item prefabs and seven
 * tunnel blocks. It then adds a "Stage" object whose StageSpawner gets a level list chosen by
 * Endless, so Endless must be set before Build runs. The GUI and the weapons come last. Every wall
 * shares one texture list.
 */
using System.Collections.Generic;
using UnityEngine;
using static Scene;

/// <summary>
/// The game scene as the editor holds it: the player and its camera, the stage's scripts, and under
/// an inactive "Prefabs" root the square-tunnel blocks (walls 20 long, 4.6 across), their items and
/// props, the balls and the result screen.
/// </summary>
public static class GameScene
{
	/// <summary>The Inspector's choice between the endless run and the level-based run.</summary>
	public static bool Endless;
	/// <summary>
	/// Set at the start of Build. Block, ThrowBall and Arms parent objects under it, so they only
	/// work once Build has assigned it.
	/// </summary>
	static GameObject prefabs;
	/// <summary>
	/// This one list object is assigned to every wall's TextureChange.
	/// </summary>
	static List<Texture> textures = new List<Texture> { new Texture { name = "Stone" }, new Texture { name = "Moss" } };

	public static void Build ()
	{
		prefabs = Make ("Prefabs");
		// Deactivating the root first leaves every block and prefab created under it inactive in
		// the hierarchy.
		prefabs.SetActive (false);
		var ch = Player ();
		var coin = Item ("Coin", prefabs, 0, 0, 0, enumItemType.Coin, 100);
		var diamond = Item ("Diamond", prefabs, 0, 0, 0, enumItemType.Damon, 500);

		var start = Block ("Start");
		var coins = Block ("Coins");
		// Three spawn points sit across the lanes at z -4, each able to hold a coin or a diamond.
		// The names come out as "Point-2", "Point0" and "Point2".
		foreach (float x in new [] { -2f, 0, 2f })
			Make ("Point" + x, coins, x, -1.8f, -4).AddComponent<SpawnPoints> ().Items.AddRange (new [] { coin, diamond });
		var group = new List<GameObject> ();
		// Three 50-point coins sit in lane x=2 at z 2, 4 and 6. The third one's SoGood lists the
		// first two through GetRange(0, 2).
		for (int i = 0; i < 3; i++)
			group.Add (Item ("GroupCoin", coins, 2, -1.8f, 2 + 2 * i, enumItemType.Coin, 50));
		var soGood = group [2].AddComponent<SoGood> ();
		soGood.Coins = group.GetRange (0, 2);
		soGood.SoGoodClip = Clips ("SoGood");
		var hint = Make ("Instruction", coins, 0, -1.8f, -8, "Instruction");
		Box (hint, 4.6f, 1, 0.5f, true);
		var instruction = hint.AddComponent<Instruction> ();
		instruction.Hint = Make ("SwipeHint", hint);
		instruction.Hint.SetActive (false);

		var hole = Block ("Hole", false);
		// With no full floor, the two 7-long floor pieces at z ±6.5 cover -10..-3 and 3..10. That
		// leaves a 6-long gap, which the DeathZone trigger below fills.
		Wall (hole, 0, -2.55f, -6.5f, 4.6f, 0.5f, 7);
		Wall (hole, 0, -2.55f, 6.5f, 4.6f, 0.5f, 7);
		Box (Make ("Hole", hole, 0, -2.5f, 0, "DeathZone"), 4.6f, 0.6f, 6, true);

		var enemy = Block ("Enemy");
		Item ("Enemy", enemy, -1.8f, 0, 0, enumItemType.Enemies, 0);

		var weapons = Block ("Weapons");
		Pickup (weapons, enumWeaponType.Ball, -2, -1.8f);
		Pickup (weapons, enumWeaponType.Ball2, 2, -1.8f);
		Pickup (weapons, enumWeaponType.Lazer, -1.8f, 0);
		Pickup (weapons, enumWeaponType.Sword, 1.8f, 0);
		Box (Make ("Target", weapons, -1, 1, 4), 0.8f, 0.8f, 0.8f);
		// The crate's Explode throws its ball at speed 1500 from a point offset (0, -1.5, -3) from
		// the crate.
		var crate = Make ("Crate", weapons, 0, 0.5f, 8, "Exploder");
		Box (crate, 1, 1, 1);
		var explode = crate.AddComponent<Explode> ();
		explode.Exploder = Make ("Exploder", crate).AddComponent<ExploderObject> ();
		explode.Ball = Ball ("ExplodeBall", prefabs, "Ball");
		explode.BallSpawnPoint = Make ("BallSpawn", crate, 0, -1.5f, -3);
		explode.ballTrowSpeed = 1500;
		Make ("Shard", weapons, 1.5f, 0.5f, 8, "Exploder");

		var props = Block ("Props");
		var figure = Make ("Figure", props, 1.5f, -1.8f, -6);
		figure.AddComponent<Animator> ();
		figure.AddComponent<MeshRenderer> ().enabled = false;
		var standup = figure.AddComponent<Standup> ();
		standup.EffectPrefab = Make ("Puff", prefabs);
		standup.EffectSpawnPoint = figure;
		var animal = Make ("Animal", props, -1.5f, -1.8f, -2);
		animal.AddComponent<AudioSource> ();
		animal.AddComponent<PlayAnimalSound> ().AnimalSound = Clip ("Moo");
		var monsters = Make ("Monsters", props, 0, 1.5f, 2).AddComponent<MonsterBlast> ();
		var smoke = Make ("Smoke", prefabs);
		// The four monsters start inactive, and each one is given the shared smoke prefab.
		for (int i = 0; i < 4; i++) {
			var monster = Make ("Monster" + i, monsters.gameObject);
			monster.AddComponent<SpawnAtDestroyer> ().G = smoke;
			monster.SetActive (false);
			monsters.monsters.Add (monster);
		}
		// The blast sits at y 1.5, so the trigger's local y of -3.3 puts it at -1.8 in the block,
		// the height the items stand at.
		Box (Make ("Exp", Blast (props, 6).gameObject, 0, -3.3f, 0, "Exp"), 4.6f, 1, 0.5f, true);
		var hitBlast = Make ("HitBlast", props, 0, -1.8f, 9);
		Box (hitBlast, 4.6f, 1, 0.5f, true);
		hitBlast.AddComponent<PlayerHitblast> ().EF = Blast (props, 9);

		var end = Block ("End");
		// The Win trigger is at z -5. The goal at z 2 holds a 4-deep teleporter at block z 4 and
		// the glass at block z 3.
		Box (Make ("Win", end, 0, 0, -5, "Win"), 4.6f, 4.6f, 0.5f, true);
		var goal = Make ("Goal", end, 0, 0, 2);
		Box (Make ("Teleporter", goal, 0, 0, 2, "Teleporter"), 4.6f, 4.6f, 4, true);
		Glass (goal, 1);

		var stage = Make ("Stage");
		var spawner = stage.AddComponent<StageSpawner> ();
		// Level-based exactly when Endless is false.
		spawner.isLevelBase = !Endless;
		spawner.Coantiner = Make ("Blocks");
		spawner.StartupDepth = 2;
		spawner.StartUpStages.Add (start);
		if (Endless) {
			// Endless mode has two difficulty steps with no start or end blocks: up to 60 meters
			// with jump power 6, then up to 1000000 meters with jump power 7.
			spawner._LevelDifficulty.Add (Level (60, 6, null, null, coins, weapons));
			spawner._LevelDifficulty.Add (Level (1000000, 7, null, null, coins, props));
		} else {
			// Both levels use the start and end blocks. The second level adds the enemy and hole
			// blocks.
			spawner._LevelDifficulty.Add (Level (0, 6, start, end, coins, weapons, props));
			spawner._LevelDifficulty.Add (Level (0, 6, start, end, coins, weapons, props, enemy, hole));
		}
		stage.AddComponent<MoveStage> ();
		stage.AddComponent<InPuts> ();
		stage.AddComponent<PreviosSpawnItems> ();
		stage.AddComponent<MyRandomSystem> ();
		Gui (stage, prefabs);
		// The player object is passed so the hand and gun spawn points follow it.
		Arms (ch.gameObject);
	}

	static CharacterController Player ()
	{
		// The player stands at y -2.3, the top face of the floor walls. Its collider is raised by
		// 0.5.
		var player = Make ("Player", null, 0, -2.3f, 2.3f, "Player");
		player.AddComponent<Rigidbody> ();
		Box (player, 0.5f, 1, 0.5f, false, 0.5f);
		player.AddComponent<AudioSource> ();
		var ch = player.AddComponent<CharacterController> ();
		Make ("Model", player).AddComponent<Animator> ();
		ch.Shadow = Make ("Shadow", player);
		ch.dragDall = Make ("DragDall", player);
		ch.mainObject = Make ("MainObject", player);
		ch.innerObject = Make ("Inner", player);
		ch.jumpPower2 = 5;
		ch.RotationSound = Clip ("Whoosh");
		ch.jumpVoiceSound = Clips ("Hop");
		ch.WinSound = Clips ("Cheer");
		ch.DieSound = Clips ("Ouch");
		ch.FallinHole = Clips ("Scream");
		var cam = Make ("Main Camera", null, 0, 0, -4, "MainCamera");
		cam.AddComponent<Camera> ();
		// The one camera serves as both mainCam and Camera1.
		ch.mainCam = ch.Camera1 = cam;
		return ch;
	}

	/// <summary>The weapons, and Throw2 on a wide trigger far down the tunnel that the clicks aim at.</summary>
	static void Arms (GameObject player)
	{
		var arms = Make ("Weapons", null, 0, 0, 100);
		// The 200 by 200 trigger at z 100 spans the tunnel.
		Box (arms, 200, 200, 0.2f, true);
		var fire = Make ("FireEffect", prefabs);
		var ws = arms.AddComponent<WeaponSystem> ();
		foreach (var type in new [] { enumWeaponType.Ball, enumWeaponType.Ball2, enumWeaponType.Lazer, enumWeaponType.Sword })
			ws.Weapons.Add (new clsWeapon { WeaponType = type, State = (int)type, FireEffect = fire });
		var throw2 = arms.AddComponent<Throw2> ();
		throw2.SpawnPoint = Make ("Hand", player, 0, 0.8f, 0.4f);
		throw2.GunSpawnPoint = Make ("Gun", player, 0, 0.6f, 0.4f);
		throw2.Ball = ThrowBall ("Ball");
		throw2.Ball2 = ThrowBall ("Ball2");
		throw2.lineRender = Make ("Lazer").AddComponent<LineRenderer> ();
		throw2.lineRender.gameObject.SetActive (false);
		throw2.Dummy = Make ("Pellet", prefabs);
		throw2.Dummy.AddComponent<DummyBall> ();
	}

	/// <summary>A weapon's pickup in the lane at x, y of the block.</summary>
	static void Pickup (GameObject block, enumWeaponType type, float x, float y)
	{
		// The name is the enum's name plus "Pickup", for example "BallPickup". Pickups sit at z -6
		// and do not fall.
		var pickup = Make (type + "Pickup", block, x, y, -6);
		Box (pickup, 0.5f, 0.5f, 0.5f);
		pickup.AddComponent<Rigidbody> ().useGravity = false;
		pickup.AddComponent<ParticleSystem> ();
		var wc = pickup.AddComponent<WeaponCollider> ();
		wc.weponType = type;
		wc.clip = Clips ("Pickup");
	}

	static GameObject ThrowBall (string name)
	{
		var ball = Ball (name, prefabs, "Ball");
		var script = ball.AddComponent<BallScript> ();
		script.speed = 40;
		script.HitEffect = Make ("HitEffect", prefabs);
		return ball;
	}

	static LevelDefuclity Level (float points, float jumpPower, GameObject start, GameObject end, params GameObject[] blocks)
	{
		// Every level runs from speed 10 up to 14. The blocks are kept in a new list.
		return new LevelDefuclity { Speed = 10, MaxSpeed = 14, jumpPower = jumpPower, Points = points, StartingBlock = start, EndBlock = end, BlockPreFabs = new List<GameObject> (blocks) };
	}

	static GameObject Item (string name, GameObject parent, float x, float y, float z, enumItemType type, int gain)
	{
		var item = Make (name, parent, x, y, z, "Item");
		Box (item, 0.8f, 0.8f, 0.8f, true);
		var items = item.AddComponent<Items> ();
		items.ItemType = type;
		items.CoinsGain = gain;
		// The item's sound clip has the same name as the item.
		items.Clip = Clip (name);
		Make ("Sparkle", item).AddComponent<ParticleSystem> ();
		return item;
	}

	static GameObject Block (string name, bool floor = true)
	{
		var block = Make (name, prefabs);
		block.AddComponent<StageBuilderHelper> ();
		if (floor)
			Wall (block, 0, -2.55f, 0, 4.6f, 0.5f, 20);
		Wall (block, 0, 2.55f, 0, 4.6f, 0.5f, 20);
		Wall (block, -2.55f, 0, 0, 0.5f, 4.6f, 20);
		Wall (block, 2.55f, 0, 0, 0.5f, 4.6f, 20);
		return block;
	}

	static void Wall (GameObject block, float x, float y, float z, float sx, float sy, float sz)
	{
		var wall = Make ("Wall", block, x, y, z, "Block");
		Box (wall, sx, sy, sz);
		wall.AddComponent<MeshRenderer> ();
		wall.AddComponent<TextureChange> ().TextureList = textures;
	}

	/// <summary>A blast of three pieces held in place until it goes off.</summary>
	static ExploationForce Blast (GameObject block, float z)
	{
		var blast = Make ("Blast", block, 0, 1.5f, z);
		for (int i = -1; i <= 1; i++) {
			// The three pieces at x -1, 0 and 1 stay kinematic until ExploationForce releases
			// them.
			var piece = Make ("Piece", blast, i, 0, 0);
			Box (piece, 0.4f, 0.4f, 0.4f);
			piece.AddComponent<Rigidbody> ().isKinematic = true;
		}
		return blast.AddComponent<ExploationForce> ();
	}
}
