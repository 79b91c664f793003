/*
 * Checks the shipped team and tactic data, the byte layout Tactic reads, and the ring buffer in
 * Replay.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void ShippedTeamsLoadInFileOrderWithTheirAttributes()
	{
		Fresh.Run(() =>
		{
			Team[] teams = XMLParser.loadTeams();
			Assert.Equal(16, teams.Length);
			Assert.Equal(Enumerable.Range(0, 16), teams.Select(t => t.id));
			Assert.Equal("Uruguay", teams[1].name);
			Assert.Equal("343", teams[1].tactic);
			Assert.Equal("brasil", teams[2].flag);
			Assert.Equal(2, teams[2].level);
			Assert.Contains(teams, t => !t.open);
			string[] tactics = Tactic.loadTactics().Select(t => t.name).ToArray();
			Assert.All(teams, t => Assert.Contains(t.tactic, tactics));
			// A second call returns the very same array.
			Assert.Same(teams, XMLParser.loadTeams());
		});
	}

	[Fact]
	public void TacticReadsTheSeventeenthByteOfEachBlock()
	{
		byte[] bytes = new byte[9 + 350 + 11];
		// Ten 35-byte blocks follow 9 leading bytes. Byte 17 of block i holds x in the high nibble
		// and y in the low, e.g. 0x3C gives x 3, y 12. The nearby 0xff bytes must be skipped.
		for (int i = 0; i < 10; i++) bytes[9 + 35 * i + 17] = (byte)((i << 4) | (15 - i));
		bytes[9 + 16] = 0xff;
		bytes[bytes.Length - 1] = 0xff;
		Tactic t = new Tactic(new TextAsset { name = "test", bytes = bytes });
		Assert.Equal(Enumerable.Range(0, 10), t.positionsx);
		Assert.Equal(Enumerable.Range(0, 10).Select(i => 15 - i), t.positionsy);
	}

	[Fact]
	public void ReplayKeepsTheLastSixSecondsOldestFirst()
	{
		Replay replay = new Replay(new float[111], new int[25]);
		Assert.Equal(180, replay.size());
		for (int i = 1; i <= 200; i++)
		{
			float[] frame = new float[111];
			frame[0] = i;
			replay.setFrame(frame, Enumerable.Repeat(i, 25).ToArray());
		}
		// 180 frames are kept, so after 200 writes the oldest is frame 21 at index 0, index 179
		// holds 200, and index 180 wraps back to 21.
		Assert.Equal(21, replay.getFrame(0)[0]);
		Assert.Equal(200, replay.getFrame(179)[0]);
		Assert.Equal(21, replay.getFrame(180)[0]);
		Assert.Equal(200, replay.getAnimState(179)[24]);
	}
}
