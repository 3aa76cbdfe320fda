/*
 * Calls game classes directly, without scripts. It draws props over 400 fixed seeds and checks
 * which ids appear. It sets combo counts and reads back the combo time window. It feeds hand-built
 * replies into the task and rank readers. Reply writes its values in order, picking the write
 * overload from each value's boxed type, so the argument types decide the byte layout.
 */
using System.Collections.Generic;
using KxTool;
using Xunit;

public class RuleTests
{
	[Fact]
	public void RandomPropWithAnEntryExcludedIsAnAllowedEntryOfTheFullList()
	{
		List<PropData> props = GameData.gInstance.GetProps(GameLevelType.Survival);
		HashSet<int> drawn = new HashSet<int>();
		// Seeding 0..399 makes the draws repeatable. The set of drawn ids is then compared with
		// every entry of the list.
		for (int seed = 0; seed < 400; seed++)
		{
			UnityEngine.Random.seed = seed;
			int id = GameData.gInstance.GetRandomProp(GameLevelType.Survival, (int)GamePropType.AddBall);
			Assert.NotEqual((int)GamePropType.AddBall, id);
			// The drawn id must index the list directly, so GetProp returns the same object as
			// props[id].
			Assert.Same(props[id], GameData.gInstance.GetProp(id, GameLevelType.Survival));
			drawn.Add(id);
		}
		for (int i = 0; i < props.Count; i++)
		{
			// An entry must be drawn exactly when it is not the excluded one and its probability
			// is positive. Zero-probability entries must never appear, and every other entry must
			// appear within the 400 seeds.
			Assert.Equal(i != (int)GamePropType.AddBall && props[i].probability > 0, drawn.Contains(i));
		}
	}

	[Fact]
	public void ComboWindowShrinksWithTheCombo()
	{
		GamePlayer.main.gainComb = 0;
		GameComb.gInstance.Play();
		// The third argument compares to three decimals. The window goes from 1.5 at combo 0 to
		// 1.25 at 15 and 1.0 at 45.
		Assert.Equal(1.5f, GameComb.gInstance.cellTime, 3);
		GamePlayer.main.gainComb = 15;
		GameComb.gInstance.Play();
		Assert.Equal(1.25f, GameComb.gInstance.cellTime, 3);
		GamePlayer.main.gainComb = 45;
		GameComb.gInstance.Play();
		Assert.Equal(1.0f, GameComb.gInstance.cellTime, 3);
	}

	static byte[] Reply(params object[] values)
	{
		KxNetworkStreamWrite stream = new KxNetworkStreamWrite(512);
		foreach (object v in values)
		{
			// Numbers must be cast to pick the wire type. (ushort)1015 writes a ushort and a bare
			// literal writes an int. Any other value is cast to string, which throws for other
			// types.
			if (v is ushort) stream.write((ushort)v);
			else if (v is int) stream.write((int)v);
			else stream.write((string)v);
		}
		return stream.GetBytes();
	}

	[Fact]
	public void TaskAndRankRepliesReadBackTheirValues()
	{
		// After the leading ushort come sixteen ints, which read back as four nodes of target,
		// finish, rewardType and rewardCount in that order.
		NwReadTask task = new NwReadTask(Reply((ushort)1015, 100, 1, 0, 5, 200, 0, 1, 500, 10, 0, 0, 6, 20, 1, 1, 600));
		Assert.Equal(4, task.nodeList.Count);
		Assert.Equal(new[] { 100, 1, 0, 5 }, new[] { task.nodeList[0].target, task.nodeList[0].finish, task.nodeList[0].rewardType, task.nodeList[0].rewardCount });
		Assert.Equal(new[] { 20, 1, 1, 600 }, new[] { task.nodeList[3].target, task.nodeList[3].finish, task.nodeList[3].rewardType, task.nodeList[3].rewardCount });
		Assert.Contains("100", task.nodeList[0].desc);

		// The ushort 2 before the names matches the two nodes read back. Each node is written as a
		// name, a portrait id and a score.
		NwReadRank rank = new NwReadRank(Reply((ushort)1021, 2, 30, (ushort)2, "甲", 3, 40, "b", 9, 30));
		Assert.Equal(NwRankType.Combo, rank.rankType);
		Assert.Equal(2, rank.playerRank);
		Assert.Equal(30, rank.playerScore);
		Assert.Equal(2, rank.nodeList.Count);
		Assert.Equal("甲", rank.nodeList[0].name);
		Assert.Equal(3, rank.nodeList[0].portraitID);
		Assert.Equal(40, rank.nodeList[0].score);
		Assert.Equal("b", rank.nodeList[1].name);
		Assert.Equal(30, rank.nodeList[1].score);
	}
}
