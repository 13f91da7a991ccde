using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RandomTests
{
	public RandomTests ()
	{
		Engine.Reset ();
		MyRandomSystem.RandomRest ();
		Random.InitState (7);
	}

	[Fact]
	public void EveryRollFallsInItsOwnBucket ()
	{
		var expected = new Dictionary<int, enumSpawnFrequent> {
			{ 4, enumSpawnFrequent.veryRare }, { 5, enumSpawnFrequent.Rare }, { 14, enumSpawnFrequent.Rare },
			{ 15, enumSpawnFrequent.Normal }, { 29, enumSpawnFrequent.Normal }, { 30, enumSpawnFrequent.Often },
			{ 59, enumSpawnFrequent.Often }, { 60, enumSpawnFrequent.VeryOften }, { 99, enumSpawnFrequent.VeryOften }
		};
		foreach (var roll in expected)
			Assert.Equal (roll.Value, MyRandomSystem.getFrequentRow (roll.Key));
	}

	[Fact]
	public void FrequencyPicksKeepTheirCapAndDelay ()
	{
		MyRandomSystem.Instance = new GameObject ("Random").AddComponent<MyRandomSystem> ();
		foreach (enumSpawnFrequent f in System.Enum.GetValues (typeof(enumSpawnFrequent))) {
			MyRandomSystem.Instance.RandomSettings.Add (new clsRandomSettings { requency = f, LevelNo = 1, MaxCanSpawn = 1 });
			MyRandomSystem.Instance.RandomSettings.Add (new clsRandomSettings { requency = f, LevelNo = 2, nextDelay = 1 });
			if (f != enumSpawnFrequent.VeryOften)
				MyRandomSystem.Instance.RandomSettings.Add (new clsRandomSettings { requency = f, LevelNo = 3, nextDelay = 100 });
		}
		// Capped at one each: five picks give the five frequencies.
		Assert.Equal (5, Enumerable.Range (0, 5).Select (i => MyRandomSystem.getFrequent (1)).Distinct ().Count ());
		// Each on a one-second delay: again all five, and after the delay they come back.
		Assert.Equal (5, Enumerable.Range (0, 5).Select (i => MyRandomSystem.getFrequent (2)).Distinct ().Count ());
		Engine.Run (1.1f);
		Assert.Equal (5, Enumerable.Range (0, 5).Select (i => MyRandomSystem.getFrequent (2)).Distinct ().Count ());
		// VeryOften has no row on level 3 and is taken at once; the rest, on a long delay, come once each.
		Assert.Equal (4, Enumerable.Range (0, 1000).Count (i => MyRandomSystem.getFrequent (3) != enumSpawnFrequent.VeryOften));
	}

	[Fact]
	public void PicksAvoidTheLastValueOverallAndPerName ()
	{
		int last = MyRandomSystem.GetRandomNumber (0, 2);
		for (int i = 0; i < 20; i++)
			Assert.NotEqual (last, last = MyRandomSystem.GetRandomNumber (0, 2));
		int a = MyRandomSystem.GetRandomNumber (0, 2, "a"), b = MyRandomSystem.GetRandomNumber (0, 2, "b");
		for (int i = 0; i < 20; i++) {
			Assert.NotEqual (a, a = MyRandomSystem.GetRandomNumber (0, 2, "a"));
			Assert.NotEqual (b, b = MyRandomSystem.GetRandomNumber (0, 2, "b"));
		}
		Assert.Equal (new [] { 0, 1, 2, 0 }, Enumerable.Range (0, 4).Select (i => MyRandomSystem.SequenceNext (0, 3, "s")));
	}

	[Fact]
	public void RepeatLimitedPicksRestartTheCountOnANewValue ()
	{
		var picks = new [] {
			Enumerable.Range (0, 200).Select (i => (float)MyRandomSystem.GetRandomNumber (0, 2, 1, "i")).ToList (),
			Enumerable.Range (0, 200).Select (i => (float)MyRandomSystem.GetRandomNumber (0, 2, 1, "r", 5, 3)).ToList (),
			Enumerable.Range (0, 200).Select (i => MyRandomSystem.GetRandomNumber (0f, 0.0001f, 1, "f")).ToList ()
		};
		foreach (var p in picks.Take (2)) {
			// A value may come twice in a row (ContinuesNoTime 1), never three times, and repeats
			// go on being allowed after the value has changed.
			Assert.DoesNotContain (Enumerable.Range (2, 198), i => p [i] == p [i - 1] && p [i] == p [i - 2]);
			Assert.Contains (Enumerable.Range (100, 100), i => p [i] == p [i - 1]);
		}
		Assert.Equal (1, MyRandomSystem.HoldRendomSettingsFloat.Find (m => m.varibale == "f").Count);
	}

	[Fact]
	public void ARequiredNumberComesOnceItsWindowHasPassed ()
	{
		// 9 is never rolled from 0..4, so it is given on every fourth call (withIn 3).
		var picks = Enumerable.Range (0, 12).Select (i => MyRandomSystem.GetRandomNumber (0, 5, 5, "req", 9, 3)).ToList ();
		Assert.Equal (new [] { 3, 7, 11 }, Enumerable.Range (0, 12).Where (i => picks [i] == 9));
		// A rolled 0 counts only when it is the number given: never more than three misses in a row.
		picks = Enumerable.Range (0, 300).Select (i => MyRandomSystem.GetRandomNumber (0, 10, 5, "roll", 0, 3)).ToList ();
		Assert.DoesNotContain (Enumerable.Range (3, 297), i => picks.Skip (i - 3).Take (4).All (p => p != 0));
	}

	[Fact]
	public void NamedFloatsAreKeptUntilReset ()
	{
		MyRandomSystem.setFlotValue (1.5f, "speed");
		MyRandomSystem.setFlotValue (2.5f, "speed");
		MyRandomSystem.SequenceNext (0, 3, "s");
		Assert.Equal (2.5f, MyRandomSystem.getFloatValue ("speed"));
		Assert.Equal (0, MyRandomSystem.getFloatValue ("other"));
		MyRandomSystem.RandomRest ();
		Assert.Equal (0, MyRandomSystem.getFloatValue ("speed"));
		Assert.Equal (0, MyRandomSystem.SequenceNext (0, 3, "s"));
	}
}
