/*
 * Checks pad, keyboard, tilt and Controller input from the menus into a match. Devices are
 * registered with Host.Device before the Game is built, so they exist at start. The helpers read
 * the last drawn GUI frame, which is why steps end with "screen" before Focused or Pointer is
 * used.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PadTests
{
	/// <summary>
	/// Each entry is split on spaces into a device command, e.g. "pads 2" becomes {"pads","2"}.
	/// </summary>
	static Game WithPads(params string[] devices)
	{
		foreach (string d in devices) Host.Device(d.Split(' '));
		return new Game();
	}

	// The focused button of the main menu's bottom row is drawn grown around its place (y 460).
	static GUIDraw Focused() { return GUI.draws.First(d => d.kind == "button" && d.rect.y > 400 && d.rect.y < 459); }

	[Fact]
	public void TwoPadsTakeATeamEachBeforeTheTeamsArePicked()
	{
		Fresh.Run(() =>
		{
			using Game game = WithPads("pads 2");
			game.Run("wait 40", "click FRIENDLY", "wait 30");
			Assert.Equal("select_controler", game.Scene);
			// Pad 0 pushed left and pad 1 pushed right, each released back to 0, put pad1 on team
			// 1 and pad2 on team 2.
			game.Run("axis Joy0X -1", "axis Joy0X 0", "wait 10", "axis Joy1X 1", "axis Joy1X 0");
			Assert.Equal("pad1", GlobalData.controller_team1);
			Assert.Equal("pad2", GlobalData.controller_team2);
			game.Run("click nextbutton", "wait 20");
			Assert.Equal("select_team", game.Scene);
		});
	}

	[Fact]
	public void APadOrTheArrowsMoveTheFocusAndPressOrGoBack()
	{
		Fresh.Run(() =>
		{
			using Game game = WithPads("pads 1");
			game.Run("wait 40", "screen");
			Assert.Equal("OLYMPIC CUP", Focused().text);
			game.Run("key LeftArrow", "wait 6", "screen");
			Assert.Equal("FRIENDLY", Focused().text);
			game.Run("axis Joy0X -1", "axis Joy0X 0", "wait 6", "axis Joy0X -1", "axis Joy0X 0", "wait 6", "screen");
			Assert.Equal("KIDS", Focused().text);
			game.Run("axis Joy0X 1", "axis Joy0X 0", "wait 6", "key RightArrow", "wait 6", "key RightArrow", "wait 6", "key RightArrow", "wait 6", "screen");
			Assert.Equal("PENALTIES", Focused().text);
			game.Run("key UpArrow", "wait 6", "key Return", "wait 30");
			Assert.Equal("match_options", game.Scene);
			game.Run("wait 30", "key Backspace", "wait 30");
			Assert.Equal("main_menu", game.Scene);
			// The pad's O presses the focused button, here opening create_competition, and A then
			// goes back to main_menu.
			game.Run("wait 40", "button Joy0O 1", "button Joy0O 0", "wait 30");
			Assert.Equal("create_competition", game.Scene);
			game.Run("wait 30", "button Joy0A 1", "button Joy0A 0", "wait 30");
			Assert.Equal("main_menu", game.Scene);
			game.Run("wait 30", "key Tab");
			Assert.Contains("'Leaving so soon?'", game.Screen());
		});
	}

	[Fact]
	public void EachPadDrivesItsTeamInTheMatch()
	{
		Fresh.Run(() =>
		{
			using Game game = WithPads("pads 2");
			game.Run("wait 40", "click FRIENDLY", "wait 30", "axis Joy0X -1", "axis Joy0X 0", "wait 10", "axis Joy1X 1", "axis Joy1X 0", "click nextbutton", "wait 20");
			game.Run(Menus.Pick(1));
			game.Run(Menus.Pick(2));
			game.Run("click nextbutton", "wait 20", "click nextbutton", "wait 20", "click nextbutton", "wait 30", "tap 500 300", "wait 20");
			GameObject ball = GameObject.Find("CompleteBall");
			float z = ball.transform.position.z;
			// Holding pad 0's Y at -1 for 20 frames must carry the ball more than 50 units along
			// z, so pad 0 drives team 1.
			game.Run("axis Joy0Y -1", "wait 20", "axis Joy0Y 0");
			Assert.True(ball.transform.position.z > z + 50);
			game.Run("button Joy0O 1", "wait 20", "button Joy0O 0", "wait 2");
			Assert.Equal(1, GlobalData.goals_1);
			// The 130-frame wait covers the restart after the goal. Pad 1's O is pressed once
			// before its held shot scores for team 2.
			game.Run("wait 130", "button Joy1O 1", "button Joy1O 0", "wait 40");
			game.Run("button Joy1O 1", "wait 20", "button Joy1O 0", "wait 2");
			Assert.Equal(1, GlobalData.goals_2);
		});
	}

	[Fact]
	public void TheMogaPadDrivesMenusAndMatchAndWarnsWhenItGoes()
	{
		Fresh.Run(() =>
		{
			using Game game = WithPads("moga connect");
			Assert.True(CustomInputManager.isMOGA);
			// The numbers are Controller key codes sent as press and release. These two get from
			// the menu to select_controler, as the FRIENDLY click does in the other tests.
			game.Run("wait 40", "moga press 21", "wait 3", "moga release 21", "wait 6", "moga press 96", "moga release 96", "wait 30");
			Assert.Equal("select_controler", game.Scene);
			game.Run("moga axis 0 -1", "moga axis 0 0", "wait 10");
			Assert.Equal("pad1", GlobalData.controller_team1);
			game.Run("moga press 96", "moga release 96", "wait 20");
			game.Run(Menus.Pick(1));
			game.Run(Menus.Pick(2));
			game.Run("click nextbutton", "wait 20", "click nextbutton", "wait 20", "click nextbutton", "wait 30", "tap 500 300", "wait 20");
			GameObject ball = GameObject.Find("CompleteBall");
			float x = ball.transform.position.x;
			game.Run("moga axis 0 0.5", "moga press 22", "wait 20", "moga axis 0 0", "moga release 22");
			Assert.True(ball.transform.position.x > x + 100);
			game.Run("moga press 96", "wait 20", "moga release 96", "wait 2");
			Assert.Equal(1, GlobalData.goals_1);
			// Dropping the connection mid-match pauses the game and shows a warning, which clears
			// on its own within the 160-frame wait.
			game.Run("wait 130", "tap 800 200", "moga disconnect", "wait 2");
			Assert.True(GlobalData.pauseState);
			Assert.Contains("'JOYSTICK DISCONNECTED'", game.Screen());
			game.Run("wait 160");
			Assert.DoesNotContain("JOYSTICK DISCONNECTED", game.Screen());
		});
	}

	/// <summary>
	/// Single fails the test unless exactly one pointer is drawn.
	/// </summary>
	static Rect Pointer() { return GUI.draws.Single(d => d.texture == "pointer").rect; }

	[Fact]
	public void TiltAimsAChargedShot()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Menus.Friendly(game);
			game.Run("tilt 0 0.2");
			Input.pointer = new Vector2(800, 200);
			Input.pointerDown = true;
			game.Run("wait 14");
			// Fourteen frames after the press, no pointer is drawn yet and the arrow has no
			// sideways x. Two frames later the pointer appears, and its rect becomes the
			// reference.
			Assert.DoesNotContain(GUI.draws, d => d.texture == "pointer");
			GameObject arrow = GameObject.Find("arrow1");
			Assert.True(Mathf.Abs(arrow.transform.forward.x) < 0.01f);
			game.Run("wait 2");
			Rect centre = Pointer();
			game.Run("tilt -0.3 0.2", "wait 1");
			// A sideways tilt of -0.3 moves the pointer 0.6 × 96 / 2 = 28.8 pixels left and leaves
			// y alone. A later tilt of -0.33, 0.9 keeps that x and raises y by 1 × 96 / 2 = 48.
			Assert.Equal(centre.x - 0.6f * 96 / 2, Pointer().x, 1);
			Assert.Equal(centre.y, Pointer().y, 1);
			Assert.True(arrow.transform.forward.x < -0.4f);
			game.Run("tilt -0.33 0.9");
			Assert.Equal(centre.x - 0.6f * 96 / 2, Pointer().x, 1);
			Assert.Equal(centre.y - 1f * 96 / 2, Pointer().y, 1);
			// After a release, the y tilt changes to 0.9 and the press starts again; the pointer
			// then returns to the centre y. So the tilt held at the press acts as the new neutral.
			Input.pointerDown = false;
			game.Run("wait 2", "tilt 0 0.9");
			Input.pointerDown = true;
			game.Run("wait 16");
			Assert.Equal(centre.y, Pointer().y, 1);
		});
	}

	[Fact]
	public void PadAxesAddUpAndTheLeftAndDownKeysWin()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Input.axes["Joy1X"] = 0.5f;
			Input.axes["Joy1Xp"] = 0.25f;
			Input.NextFrame();
			// Pad 1's Joy1X and Joy1Xp add up, 0.5 + 0.25 = 0.75, while pad 0 reads nothing from
			// them.
			Assert.Equal(0.75f, CustomInputManager.GetAxis("X", 1));
			Assert.Equal(0f, CustomInputManager.GetAxis("X", 0));
			CustomInputManager.isMOGA = true;
			Controller.connected = true;
			Controller.axisValues[0] = 1;
			Controller.pressed.UnionWith(new[] { 21, 22, 19, 20 });
			// With axis 0 at 1 and codes 21, 22, 19 and 20 all held, X reads 0. Releasing 21 gives
			// 2, and then releasing 20 makes Y read -1.
			Assert.Equal(0f, CustomInputManager.GetAxis("X", 0));
			Assert.Equal(1f, CustomInputManager.GetAxis("Y", 1));
			Controller.pressed.Remove(21);
			Assert.Equal(2f, CustomInputManager.GetAxis("X", 0));
			Controller.pressed.Remove(20);
			Assert.Equal(-1f, CustomInputManager.GetAxis("Y", 0));
			Assert.False(CustomInputManager.GetButton("O", 0));
			Controller.pressed.Add(96);
			Assert.True(CustomInputManager.GetButton("O", 0));
		});
	}
}
