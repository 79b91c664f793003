/*
 * Drives a scripted Game host to check the main menu, sound toggle, options, credits and quit
 * dialog, and also checks the JSON helpers. Runs that give Fresh.Run the same folder share saved
 * PlayerPrefs, so a later start sees what an earlier one stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuShowsItsButtonsAndCountsRuns()
	{
		string folder = Game.NewFolder();
		Fresh.Run(folder, f =>
		{
			using (Game game = new Game(f))
			{
				string screen = game.Screen();
				// Quoted names are button captions and show as "button 'TEXT'". Bare names are
				// image buttons drawn with an empty caption and that style, e.g. "button ''
				// style=soundbutton".
				foreach (string b in new[] { "'FRIENDLY'", "'OLYMPIC CUP'", "'PENALTIES'", "'KIDS'", "facebookbutton", "twitterbutton", "optionsbutton", "soundbutton", "creditsbutton" })
					Assert.Contains("button " + (b.StartsWith("'") ? b : "'' style=" + b), screen);
				Assert.Equal(1, PlayerPrefs.GetInt("NumExecutions"));
				game.Run("quit");
			}
		});
		// This run uses the same folder, so the first run's NumExecutions of 1 becomes 2 on this
		// start.
		Fresh.Run(folder, f => { using (new Game(f)) Assert.Equal(2, PlayerPrefs.GetInt("NumExecutions")); });
	}

	[Fact]
	public void SoundButtonIsRememberedOnTheNextStart()
	{
		string folder = Game.NewFolder();
		Fresh.Run(folder, f =>
		{
			using (Game game = new Game(f))
			{
				game.Run("wait 40", "click soundbutton");
				Assert.True(AudioListener.pause);
				Assert.Equal(0, AudioListener.volume);
			}
		});
		Fresh.Run(folder, f =>
		{
			using (Game game = new Game(f))
			{
				// Nothing has been clicked yet in this run, so the muted state and nosound texture
				// come from the preference the first run saved.
				Assert.True(AudioListener.pause);
				Assert.Contains("style=soundbutton texture=boton_nosound", game.Screen());
				game.Run("wait 40", "click soundbutton");
				Assert.False(AudioListener.pause);
				Assert.Equal(1, PlayerPrefs.GetInt("GameAudio"));
			}
		});
	}

	[Fact]
	public void OptionsSaveDifficultyAndLength()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			game.Run("click optionsbutton", "wait 20");
			Assert.Equal("match_options", game.Scene);
			// One press on option row 1 and two on row 2 are saved as DifficultyLevel 1 and
			// Duration 3, which GlobalData reads as "MEDIUM" and 15 minutes.
			game.Run("click boton_next_petit 1", "click boton_next_petit 2", "click boton_next_petit 2", "click nextbutton", "wait 20");
			Assert.Equal("main_menu", game.Scene);
			Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
			Assert.Equal(3, PlayerPrefs.GetInt("Duration"));
			Assert.Equal("MEDIUM", GlobalData.Difficult);
			Assert.Equal(15, GlobalData.DurationMinutes);
		});
	}

	[Fact]
	public void CreditsRollAndGoBack()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			game.Run("click creditsbutton", "wait 20");
			Assert.Contains("'a RenmeTra online production'", game.Screen());
			game.Run("wait 200");
			Assert.Contains("'\\nAlan Brook'", game.Screen());
			game.Run("click backbutton", "wait 20");
			Assert.Equal("main_menu", game.Scene);
		});
	}

	[Fact]
	public void EscapeAsksBeforeLeaving()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			game.Run("key Escape");
			Assert.Contains("'Leaving so soon?'", game.Screen());
			game.Run("click boto_play");
			Assert.DoesNotContain("Leaving so soon?", game.Screen());
			// The entry must end right after its rect, with no "disabled" suffix, so the menu is
			// live again once the dialog closes.
			Assert.Contains("button 'FRIENDLY' style=homeminibutton texture=skin_homemini (260,460 180x56)\n", game.Screen());
			Assert.Contains("quit", game.Run("key Escape", "click boto_exit"));
		});
	}

	[Fact]
	public void MiniJsonExtensionsEncodeAndDecode()
	{
		// Hashtable key order is not fixed, so the other possible order is rewritten before
		// comparing.
		Assert.Equal("{\"a\":1,\"b\":[true,\"x\"]}", new Hashtable { { "a", 1 } , { "b", new ArrayList { true, "x" } } }.toJson().Replace("{\"b\":[true,\"x\"],\"a\":1}", "{\"a\":1,\"b\":[true,\"x\"]}"));
		Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());
		Hashtable h = "{\"n\": 2, \"list\": [1, {\"z\": null}]}".hashtableFromJson();
		// Numbers decode as double, so 2 comes back as 2.0.
		Assert.Equal(2.0, h["n"]);
		Assert.IsType<Hashtable>(((ArrayList)h["list"])[1]);
		Assert.Equal(3, "[1,2,3]".arrayListFromJson().Count);
		// Each decoder returns null when the top-level value is of the other kind, or when the
		// text isn't JSON at all.
		Assert.Null("[1,2,3]".hashtableFromJson());
		Assert.Null("{\"a\":1}".arrayListFromJson());
		Assert.Null("not json".hashtableFromJson());
	}
}
