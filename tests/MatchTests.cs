/*
 * Friendly-match tests, each on a fresh program run with its own Game; all but the first reach
 * kick-off through Menus.Friendly. They check the choices stored in GlobalData, labels picked out
 * by their screen position in the screen dump, pausing, the kids-mode shot and the goal replay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	[Fact]
	public void FriendlyStartsWithTheChosenTeamsFormationAndDifficulty()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			game.Run("wait 40", "click FRIENDLY");
			game.Run(Menus.Pick(1));
			Assert.Equal("Uruguay", GlobalData.team1.name);
			game.Run(Menus.Pick(2));
			game.Run("click boton_next_petit 1", "click boton_next_petit 1", "click boton_previous_petit 2", "click nextbutton", "wait 20");
			game.Run("click 433", "click nextbutton", "wait 20");
			Assert.Contains("'Uruguay\\nVS.\\nBrazil'", game.Screen());
			game.Run("click nextbutton", "wait 30", "tap 500 300", "wait 20");
			Assert.EndsWith("StadiumLevel", game.Scene);
			string screen = game.Screen();
			Assert.Contains("label 'Uru'", screen);
			Assert.Contains("label 'Bra'", screen);
			// Two crowd animation states must differ in time, so the game has set at least one
			// state's time itself.
			float[] crowd = GameObject.Find("crowd").animation.Cast<AnimationState>().Select(s => s.time).ToArray();
			Assert.NotEqual(crowd[0], crowd[1]);
			Assert.Equal("newTactics/433", GlobalData.TacticTeam0);
			Assert.Equal("HARD", GlobalData.Difficult);
			Assert.Equal(3, GlobalData.DurationMinutes);
		});
	}

	[Fact]
	public void TwoShotsWinAThreeMinuteMatchTwoNil()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Menus.Friendly(game);
			// Two goals, each a swipe, a wait and a tap that ends the replay.
			game.Run("swipe 800 200 800 200 20", "wait 130", "tap 800 200", "swipe 800 200 800 200 20", "wait 130", "tap 800 200");
			// The score labels are told apart by position: x 237 is our side and x 285 the other.
			Assert.Contains("label '2' (237,27", game.Screen());
			Assert.Contains("label '0' (285,27", game.Screen());
			GameObject banner = GameObject.Find("Globals").GetComponent<Globals>().goal;
			// This runs up to 7200 frames until some drawn text reads 90.
			game.Until(() => GUI.draws.Any(d => d.text == "90"), 7200);
			game.Run("wait 70");
			Assert.True(banner.renderer.enabled);
			Assert.Equal("you_win", banner.renderer.material.mainTexture.name);
			game.Run("wait 80");
			Menus.Skip(game);
			Assert.Equal("main_menu", game.Scene);
			Assert.Equal(2, GlobalData.goals_1);
		});
	}

	[Fact]
	public void PauseResumesOrLeavesTheMatch()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Menus.Friendly(game);
			game.Run("wait 40", "click boto_pause");
			Assert.True(GlobalData.pauseState);
			string paused = game.Screen();
			Assert.Contains("'RESUME'", paused);
			Assert.Contains("'EXIT'", paused);
			game.Run("wait 40");
			// The label at (398,27 is the same after 40 frames of pause.
			Assert.Equal(paused.Split('\n').First(l => l.Contains("(398,27")), game.Screen().Split('\n').First(l => l.Contains("(398,27")));
			game.Run("click boto_play", "wait 100");
			Assert.False(GlobalData.pauseState);
			// Going home pauses the match as the pause button does, and Escape does the same
			// below.
			game.Run("home");
			Assert.True(GlobalData.pauseState);
			game.Run("wait 40", "click boto_play", "wait 100", "key Escape", "wait 40");
			Assert.True(GlobalData.pauseState);
			game.Run("click boto_exit", "wait 20");
			Menus.Skip(game);
			Assert.Equal("main_menu", game.Scene);
		});
	}

	[Fact]
	public void KidsHaveNoStickAndShootWithATapOnTheRight()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Menus.Friendly(game, "KIDS");
			Assert.Null(GameObject.Find("Joystick"));
			Assert.DoesNotContain("joystick_border", game.Screen());
			// A tap on the left half doesn't shoot in kids mode.
			game.Run("swipe 300 200 300 200 20");
			Assert.Equal(0, GlobalData.goals_1);
			// A tap on the right half scores within two frames.
			game.Run("swipe 700 200 700 200 20", "wait 2");
			Assert.Equal(1, GlobalData.goals_1);
		});
	}

	[Fact]
	public void AGoalIsReplayedUntilATap()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Menus.Friendly(game);
			game.Run("swipe 800 200 800 200 20", "wait 130");
			UnityEngine.Camera replay = GameObject.Find("cameraRepeat10").camera;
			Assert.True(replay.enabled);
			string clock = game.Screen().Split('\n').First(l => l.Contains("(478,27"));
			game.Run("wait 40");
			// During the replay the label at (478,27 doesn't change across 40 frames.
			Assert.Equal(clock, game.Screen().Split('\n').First(l => l.Contains("(478,27")));
			game.Run("tap 800 200", "wait 40");
			Assert.False(replay.enabled);
			// After the tap ends the replay, the label moves on.
			Assert.NotEqual(clock, game.Screen().Split('\n').First(l => l.Contains("(478,27")));
		});
	}
}
