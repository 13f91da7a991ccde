/*
 * Checks how the stage is built from blocks. The endless run replaces blocks as the player travels
 * and grows harder with the meters. A level run takes named blocks from a pool and ends with the
 * End block, and a restart rebuilds the same items.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using QualatraLevelCompleted;
using static Play;

public class RunTests
{
	[Fact]
	public void EndlessRunStreamsBlocksAndHardensWithTheMeters ()
	{
		Start ("endless");
		var blocks = MoveStage.Instance.Blockes;
		GameObject first = blocks [0];
		int count = blocks.Count;
		Assert.Equal (6, Player.jumpPower);
		// Eight seconds of frames cover about 80 meters. The block count stays the same, the first
		// block has been destroyed, and neighbouring blocks stay 20 units apart in z.
		Engine.Run (8);
		Assert.InRange (MoveStage.Instance.totalMetersTraveld, 79, 81);
		Assert.Equal (count, blocks.Count);
		Assert.True (first == null);
		Assert.All (Enumerable.Range (1, count - 1), i => Assert.Equal (20, blocks [i].transform.position.z - blocks [i - 1].transform.position.z, 3));
		// Past 60 meters the blocks come from the second difficulty step.
		Assert.Equal (7, Player.jumpPower);
	}

	[Fact]
	public void LevelRunTakesItsBlocksFromThePoolThenTheEndBlock ()
	{
		Start ("level", "2");
		var spawner = StageSpawner.Instance;
		// Level 2 starts with the Start clone and four pool blocks, holds the Hole back for later
		// and allows 140 meters.
		Assert.Equal (new [] { "Start(Clone)", "Coins", "Weapons", "Props", "Enemy" }, spawner.Blocks.Select (b => b.name));
		Assert.Equal ("Hole", Assert.Single (spawner.PreSpawn).name);
		Assert.Equal (140, MoveStage.Instance.TotalMeterCanBeTraveled);
		RunUntil (() => spawner.isLastBlockSpawn, 5);
		Assert.Empty (spawner.PreSpawn);
		// By the time the last block is placed, the Hole has been used, and the list after its
		// first entry is Props, Enemy, Hole and the End clone.
		Assert.Equal (new [] { "Props", "Enemy", "Hole", "End(Clone)" }, spawner.Blocks.Skip (1).Select (b => b.name));
		Assert.InRange (MoveStage.Instance.CurrentRunningSpeed, 10.5f, 14);
	}

	[Fact]
	public void TheNextLevelBlockFollowsTheLastOnePlaced ()
	{
		Start ("level", "2");
		StageSpawner.Instance.AddLevelBaseBlock ();
		Assert.Equal ("Hole", StageSpawner.Instance.Blocks.Last ().name);
	}

	[Fact]
	public void RestartPlaysTheLevelAgainWithTheSameItems ()
	{
		Start ("level", "1");
		string[] before = Items ();
		Assert.Equal (3, before.Length);
		EventDelegateS.GameLoss ();
		RunUntil (() => Scene.Result () != "-", 2);
		// Malformed commands are rejected: a click without a y value and a wait that is not a
		// number.
		Assert.False (Program.Command ("click 400"));
		Assert.False (Program.Command ("wait x"));
		Do ("restart", "wait 0.1");
		Assert.True (PreviosSpawnItems.Instance.isReload);
		Assert.Equal (before, Items ());
	}

	/// <summary>
	/// Lists each item under a SpawnPoints parent as "parent:name", so two layouts can be compared
	/// in order.
	/// </summary>
	static string[] Items ()
	{
		return Engine.objects.Where (g => g.GetComponent<Items> () && g.transform.parent && g.transform.parent.GetComponent<SpawnPoints> ())
			.Select (g => g.transform.parent.name + ":" + g.name).ToArray ();
	}
}
