/*
 * Plays seeded penalty shootouts and checks the result arrays, keeper, banner and pause handling.
 * It then tests GlobalData's scoring and the plane crossing check directly. Seed 3 makes the
 * computer's kicks and dives repeat. Kicks alternate between the player's team 0 and team 1, whose
 * shots the player faces as keeper. Results are 1 for a goal, -1 for a miss and 0 for a kick not
 * yet taken.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PenaltyTests
{
	const string Corner = "swipe 480 100 700 400 8", Wide = "swipe 480 100 900 300 8", High = "swipe 480 100 560 520 8", DiveLeft = "swipe 480 100 300 300 8";

	static Game Shootout()
	{
		Game game = new Game();
		UnityEngine.Random.generator = new System.Random(3);
		game.Run("wait 40", "click PENALTIES", "wait 40");
		return game;
	}

	// One kick: the swipe, the ball's flight, then a tap to go on.
	static void Kick(Game game, string swipe) { game.Run(swipe, "wait 60", "tap 500 300", "wait 5"); }

	/// <summary>
	/// Counts one kind of round mark on the drawn screen: notirat for untaken kicks, ficat for
	/// goals.
	/// </summary>
	static int Marks(Game game, string kind) { return Regex.Matches(game.Screen(), "texture=penal_" + kind).Count; }

	[Fact]
	public void FiveRoundsOfSwipesMarkEachKick()
	{
		Fresh.Run(() =>
		{
			using Game game = Shootout();
			// Ten untaken marks at the start, five per team, and each full round removes two,
			// hence 10 - 2 × round.
			Assert.Equal(10, Marks(game, "notirat"));
			for (int round = 1; round <= 5 && game.Scene == "PenaltiesLevel"; round++)
			{
				Assert.False(GlobalData.keeperControlled);
				Kick(game, Corner);
				// Corner scores every round, and after it the player keeps goal for team 1's kick.
				// The loop stops early once a winner is known.
				Assert.Equal(1, GlobalData.team0PenaltyResult[round - 1]);
				Assert.True(GlobalData.keeperControlled);
				if (GlobalData.penalty_winner != 0) break;
				Kick(game, DiveLeft);
				Assert.NotEqual(0, GlobalData.team1PenaltyResult[round - 1]);
				Assert.Equal(10 - 2 * round, Marks(game, "notirat"));
			}
			Assert.Equal(1, GlobalData.penalty_winner);
		});
	}

	[Fact]
	public void ShotsPastTheKeeperScoreAndShotsWideOrHighMiss()
	{
		Fresh.Run(() =>
		{
			using Game game = Shootout();
			Kick(game, Corner);
			Kick(game, DiveLeft);
			Kick(game, Wide);
			Kick(game, DiveLeft);
			Kick(game, High);
			Assert.Equal(new[] { 1, -1, -1 }, GlobalData.team0PenaltyResult.Take(3));
			// Both teams' goals are drawn as ficat marks, so removing team 1's goals leaves team
			// 0's single Corner goal.
			Assert.Equal(1, Marks(game, "ficat") - GlobalData.team1PenaltyResult.Count(r => r == 1));
		});
	}

	[Fact]
	public void TheKeeperDivesTowardWhereTheBallCrossesItsLine()
	{
		Fresh.Run(() =>
		{
			using Game game = Shootout();
			GameObject gk = GameObject.Find("gk");
			game.Run("swipe 480 100 300 350 8", "wait 20");
			// The keeper moves during the 20-frame flight, past x -15 for a shot to the left and
			// past 15 for Corner.
			Assert.True(gk.transform.position.x < -15);
			game.Run("wait 40", "tap 500 300", "wait 5");
			Kick(game, DiveLeft);
			game.Run(Corner, "wait 20");
			Assert.True(gk.transform.position.x > 15);
			game.Run("wait 40", "tap 500 300", "wait 5");
			Kick(game, DiveLeft);
			game.Run("swipe 480 100 520 300 8", "wait 60");
			Assert.True(GlobalData.penaltyOut);
		});
	}

	[Fact]
	public void TheWinnerSeesTheBannerAndTheGameGoesBackToTheMenu()
	{
		Fresh.Run(() =>
		{
			using Game game = Shootout();
			GameObject banner = GameObject.Find("Control").GetComponent<Control>().goal;
			// Team 0 misses wide and the player dives left, so the loop ends once penalty_winner
			// turns 2, after ten kicks at most.
			for (int kick = 0; kick < 10 && GlobalData.penalty_winner == 0; kick++) Kick(game, kick % 2 == 0 ? Wide : DiveLeft);
			Assert.Equal(2, GlobalData.penalty_winner);
			Assert.True(banner.renderer.enabled);
			// Losing puts the you_lose texture on the Control component's goal banner, and 60
			// frames later the game is back on main_menu.
			Assert.Equal("you_lose", banner.renderer.material.mainTexture.name);
			game.Run("wait 60");
			Assert.Equal("main_menu", game.Scene);
		});
	}

	[Fact]
	public void PauseResumesOrLeaves()
	{
		Fresh.Run(() =>
		{
			using Game game = Shootout();
			game.Run("key Escape");
			Assert.True(GlobalData.pauseState);
			Assert.Contains("'RESUME'", game.Screen());
			// A swipe while paused must not start a shot.
			game.Run("swipe 480 100 700 400 8");
			Assert.False(GlobalData.penaltyShoot);
			game.Run("wait 40", "click boto_play");
			Assert.False(GlobalData.pauseState);
			game.Run("wait 40", "click boto_pause", "wait 40", "click boto_exit", "wait 20");
			Assert.Equal("main_menu", game.Scene);
		});
	}

	[Fact]
	public void AKickPausedOrLeftInFlightIsNotLostNorCarriedOver()
	{
		Fresh.Run(() =>
		{
			using Game game = Shootout();
			// The lower part of the pause button pauses and takes no kick.
			game.Run("tap 864 410", "wait 45", "click boto_play", "wait 250");
			// After 250 frames the first kick is still 0, so the tap counted only as a pause.
			Assert.Equal(0, GlobalData.team0PenaltyResult[0]);
			// Nor does the pad's O that resumes.
			game.Run("key Escape", "wait 45", "button Joy0O 1", "wait 3", "button Joy0O 0", "wait 5");
			Assert.False(GlobalData.pauseState);
			Assert.False(GlobalData.penaltyShoot);
			// The keeper and his dive wait out the pause with the ball, so the shot still scores.
			game.Run("swipe 480 100 520 400 8", "wait 4", "key Escape", "wait 150", "click boto_play", "wait 100", "tap 500 300", "wait 5");
			Assert.Equal(1, GlobalData.team0PenaltyResult[0]);
			// Leaving mid-flight with EXIT must not leave pauseState set, and the next shootout
			// starts with no shot or keeper control.
			game.Run(DiveLeft, "wait 4", "key Escape", "wait 45", "click boto_exit", "wait 160");
			Assert.False(GlobalData.pauseState);
			game.Run("click PENALTIES", "wait 40");
			Assert.False(GlobalData.penaltyShoot);
			Assert.False(GlobalData.keeperControlled);
		});
	}

	[Fact]
	public void ScoringDecidesEarlyAndGoesToSuddenDeathWhenLevel()
	{
		// These checks run on GlobalData's static state, so it is reset first and again at the end
		// for later tests.
		GlobalData.resetPenaltyStats();
		bool[] goals0 = { true, true, true }, goals1 = { false, false };
		for (int i = 0; i < 3; i++)
		{
			GlobalData.penaltyGoal = goals0[i];
			GlobalData.updatePenaltyStatus(0);
			Assert.Equal(-1, GlobalData.checkPenaltyResult());
			if (i == 2) break;
			GlobalData.penaltyGoal = goals1[i];
			GlobalData.updatePenaltyStatus(1);
			Assert.Equal(-1, GlobalData.checkPenaltyResult());
		}
		GlobalData.penaltyGoal = false;
		GlobalData.updatePenaltyStatus(1);
		// Three goals to none: after team 1's third miss it can reach at most two, so
		// checkPenaltyResult turns from -1 (undecided) to 0, team 0.
		Assert.Equal(0, GlobalData.checkPenaltyResult());

		GlobalData.resetPenaltyStats();
		for (int i = 0; i < 10; i++)
		{
			GlobalData.penaltyGoal = i < 2 || i == 4 || i == 5;
			GlobalData.updatePenaltyStatus(i % 2);
		}
		// Goals on kicks 0, 1, 4 and 5 give each team two goals from five, 2 to 2, so the result
		// is still -1.
		Assert.Equal(-1, GlobalData.checkPenaltyResult());
		GlobalData.penaltyGoal = false;
		GlobalData.updatePenaltyStatus(0);
		// The first sudden-death kick sets penaltyRonda to 1 and restarts team 0's array at its
		// first slot. A team 0 miss then a team 1 goal decides it for team 1.
		Assert.Equal(1, GlobalData.penaltyRonda);
		Assert.Equal(new[] { -1, 0, 0, 0, 0 }, GlobalData.team0PenaltyResult);
		Assert.Equal(-1, GlobalData.checkPenaltyResult());
		GlobalData.penaltyGoal = true;
		GlobalData.updatePenaltyStatus(1);
		Assert.Equal(1, GlobalData.checkPenaltyResult());
		GlobalData.resetPenaltyStats();
	}

	[Fact]
	public void APlaneIsCrossedOnlyWithinItsEdges()
	{
		// A rectangle 154 wide and 60 high standing at z 720, given by its four corners.
		plane net = new plane(new Vector3(-77, 60, 720), new Vector3(-77, 0, 720), new Vector3(77, 60, 720), new Vector3(77, 0, 720));
		Assert.True(net.Collide(new Vector3(0, 20, 715), new Vector3(0, 20, 725)));
		Assert.True(net.Collide(new Vector3(0, 20, 725), new Vector3(0, 20, 715)));
		// Segments crossing z 720 in either direction collide. One that stops short, or crosses
		// beside (x 100) or above (y 70) the edges, doesn't.
		Assert.False(net.Collide(new Vector3(0, 20, 700), new Vector3(0, 20, 710)));
		Assert.False(net.Collide(new Vector3(100, 20, 715), new Vector3(100, 20, 725)));
		Assert.False(net.Collide(new Vector3(0, 70, 715), new Vector3(0, 70, 725)));
	}
}
