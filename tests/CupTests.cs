/*
 * Drives the OLYMPIC CUP mode end to end and checks the cup's data and screens. Each game test
 * runs inside Fresh.Run so every static, GlobalData included, starts empty, and a Game sends
 * clicks, taps, swipes and waits to the running program. Create leaves a new cup on group_list,
 * Play starts from a board and plays one match, and WinTheGroup chains them so the knock-out tests
 * begin at the quarter-finals. Assertions read the cup held in GlobalData.currenteurocup as well
 * as text from the screen command. The last three tests work on Grupo, Partido and Eurocup values
 * directly and check standings, winners and the save round trip without playing a match.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CupTests
{
	// OLYMPIC CUP, a new cup in the first empty slot with the team that many flags to the right, 3-minute
	// matches, official or random groups; it stops on group_list.
	static void Create(Game game, int team, bool random)
	{
		game.Run("wait 40", "click OLYMPIC CUP", "wait 30", "click boton_next", "wait 20");
		game.Run(Menus.Pick(team));
		game.Run("click boton_previous_petit 2");
		// Random groups take three clicks on the second small arrow. Without them the official
		// draw stays, which puts ids 0 to 3 in group 0, as the first test checks.
		if (random) game.Run("click boton_next_petit 3");
		game.Run("click nextbutton", "wait 30");
	}

	// From a board, your next match scoring that many goals, or a shoot-out with those swipes when it ends level.
	static void Play(Game game, int goals, params string[] penalties)
	{
		game.Run("click nextbutton", "wait 30", "click nextbutton", "wait 30", "click nextbutton");
		Menus.Skip(game);
		// This taps up to 20 times, five frames apart, until the scene name ends with
		// StadiumLevel. If it never does, the goal swipes below still run on whatever scene is
		// shown.
		for (int i = 0; i < 20 && !game.Scene.EndsWith("StadiumLevel"); i++) game.Run("tap 500 300", "wait 5");
		// Each goal is a swipe, a wait, then a tap. The tap ends the goal replay, which otherwise
		// holds the match (see AGoalIsReplayedUntilATap).
		for (int i = 0; i < goals; i++) game.Run("swipe 800 200 800 200 20", "wait 130", "tap 800 200");
		// This waits up to 8000 frames for the match to leave the stadium, and Until fails the
		// test if it doesn't.
		game.Until(() => !game.Scene.EndsWith("StadiumLevel"), 8000);
		// TakeWhile checks the scene before each swipe, so swipes stop once the shoot-out ends.
		// With no draw, none of them runs: 20 swipes given and a shoot-out decided after 12 leaves
		// 8 unused.
		foreach (string swipe in penalties.TakeWhile(s => game.Scene == "PenaltiesLevel"))
			game.Run(swipe, "wait 60", "tap 500 300", "wait 60");
		Menus.Skip(game);
	}

	// A cup with Uruguay, which wins its three group matches 1-0; it stops on the knock-out board.
	static void WinTheGroup(Game game)
	{
		Create(game, 1, false);
		game.Run("click nextbutton", "wait 30");
		// Each of the three group rounds is won 1-0, and next returns to the board before the
		// following round.
		for (int round = 0; round < 3; round++) { Play(game, 1); game.Run("click nextbutton", "wait 30"); }
		game.Run("click nextbutton", "wait 30");
	}

	/// <summary>
	/// This reads the live static cup, so it reflects whatever the last screen stored.
	/// </summary>
	static Grupo Group(int i) { return GlobalData.currenteurocup.fases[0].grupos[i]; }

	[Fact]
	public void ANewCupIsSavedAndItsFirstMatchIsStoredWithTheRound()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Create(game, 1, false);
			Assert.Equal("group_list", game.Scene);
			string groups = game.Screen();
			foreach (string g in new[] { "A", "B", "C", "D" }) Assert.Contains("'Group " + g + "'", groups);
			Assert.Contains("'Uruguay' style=leftlabelwhite", groups);
			game.Run("click nextbutton", "wait 30");
			Assert.True(File.Exists(Path.Combine(game.folder, "saves", "eurocup0.xml")));
			Assert.Contains("'Round 1'", game.Screen());
			// The official draw keeps group 0 as ids 0, 1, 2, 3 in that order.
			Assert.Equal(new[] { 0, 1, 2, 3 }, Group(0).equipos.Select(e => e.id));
			// Back then next, or back twice, while the tactic screen or the preview is leaving: the cup match stays a cup match.
			game.Run("click nextbutton", "wait 30", "click backbutton", "wait 2", "click nextbutton", "wait 30", "click nextbutton", "wait 30", "click nextbutton", "wait 30");
			game.Run("click backbutton", "wait 2", "click nextbutton", "wait 30", "click nextbutton", "wait 30", "click backbutton", "wait 2", "click backbutton", "wait 30", "click backbutton", "wait 30");
			Assert.Equal("group_board", game.Scene);
			Play(game, 1);
			Assert.Equal("group_games", game.Scene);
			Partido ours = Group(0).jornadas[0].partidos[0];
			// Uruguay is id 1, so it plays as equipo2 in this first match against id 0, and goles2
			// = 1 is the goal it scored.
			Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { ours.equipo1, ours.equipo2, ours.goles1, ours.goles2 });
			// Every group's first round is marked played, not just ours, so finishing our match
			// also settles the others.
			Assert.All(GlobalData.currenteurocup.fases[0].grupos.SelectMany(g => g.jornadas[0].partidos), p => Assert.Equal(1, p.jugado));
			game.Run("click nextbutton", "wait 30");
			Assert.Contains("'Round 2'", game.Screen());
			// A win is worth 3 points.
			Assert.Equal(3, Group(0).equipos.First(e => e.id == 1).puntos);
			foreach (Grupo g in GlobalData.currenteurocup.fases[0].grupos)
				for (int i = 1; i < 4; i++) Assert.True(g.equipos[i - 1].puntos >= g.equipos[i].puntos);
		});
	}

	[Fact]
	public void RandomGroupsHoldEveryTeamOnce()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Create(game, 0, true);
			int[] ids = GlobalData.currenteurocup.fases[0].grupos.SelectMany(g => g.equipos.Select(e => e.id)).ToArray();
			// Sorted, the ids must be exactly 0 to 15, so every team appears once and none twice.
			Assert.Equal(Enumerable.Range(0, 16), ids.OrderBy(i => i));
			// Unsorted they must differ from 0 to 15, so a draw that left every team in place
			// fails the test.
			Assert.NotEqual(Enumerable.Range(0, 16), ids);
			// Each fixture's equipo1 belongs to the group that holds the fixture, so fixtures
			// follow the random draw.
			Assert.All(GlobalData.currenteurocup.fases[0].grupos, g => Assert.All(g.jornadas.SelectMany(j => j.partidos),
				p => Assert.Contains(g.equipos, e => e.id == p.equipo1)));
			game.Run("click backbutton", "wait 30");
			Assert.Contains("'Competition type'", game.Screen());
			game.Run("click nextbutton", "wait 30");
			Assert.Equal("group_list", game.Scene);
			// Back and next again on this path give the official order 0 to 15.
			Assert.Equal(Enumerable.Range(0, 16), GlobalData.currenteurocup.fases[0].grupos.SelectMany(g => g.equipos.Select(e => e.id)));
		});
	}

	[Fact]
	public void ASavedCupIsListedResumedAndDeleted()
	{
		// Both runs share this folder, so the second fresh run finds the first one's save and
		// prefs. The test deletes the folder itself because Game(f) doesn't own it.
		string folder = Game.NewFolder();
		Fresh.Run(folder, f =>
		{
			using Game game = new Game(f);
			Create(game, 1, false);
			game.Run("click nextbutton", "wait 30");
			Play(game, 1);
			game.Run("click nextbutton", "wait 30", "click backbutton", "wait 30");
			Assert.Equal("create_competition", game.Scene);
		});
		Fresh.Run(folder, f =>
		{
			using Game game = new Game(f);
			game.Run("wait 40", "click OLYMPIC CUP", "wait 30");
			string slots = game.Screen();
			Assert.Contains("label 'Uruguay'", slots);
			// The slot list shows the team and the stage reached, which is round 2 after one
			// played match.
			Assert.Contains("label 'Group stage. Round 2'", slots);
			game.Run("click boton_next", "wait 30");
			Assert.Equal("group_board", game.Scene);
			Assert.Contains("'Round 2'", game.Screen());
			game.Run("click backbutton", "wait 30", "click boton_borrar", "wait 30");
			// After boton_borrar all four slots read 'Empty slot', and the saves folder holds no
			// file.
			Assert.Equal(4, game.Screen().Split('\n').Count(l => l.Contains("'Empty slot'")));
			Assert.Empty(Directory.GetFiles(Path.Combine(f, "saves")));
		});
		Directory.Delete(folder, true);
	}

	[Fact]
	public void GroupWinnersGoOnThroughPenaltiesToTheGoldMedal()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			WinTheGroup(game);
			Assert.Equal("finals_games", game.Scene);
			Partido[] quarters = GlobalData.currenteurocup.fases[1].partidos.ToArray();
			// Quarter-final 0 pairs the winner of group 0 with the runner-up of group 1.
			Assert.Equal(new[] { Group(0).equipos[0].id, Group(1).equipos[1].id }, new[] { quarters[0].equipo1, quarters[0].equipo2 });
			// Quarter-final 3 pairs the winner of group 3 with the runner-up of group 2.
			Assert.Equal(new[] { Group(3).equipos[0].id, Group(2).equipos[1].id }, new[] { quarters[3].equipo1, quarters[3].equipo2 });
			Assert.Equal(1, quarters[0].equipo1);
			// This fixes UnityEngine.Random's sequence so the shoot-out ends the same way on every
			// run.
			UnityEngine.Random.generator = new System.Random(3);
			// Scoring 0 goals leaves the quarter-final level and forces penalties. Ten pairs of
			// alternating swipes give 20 in all, and only those taken while the shoot-out lasts
			// are used.
			Play(game, 0, Enumerable.Repeat(new[] { "swipe 480 100 700 400 8", "swipe 480 100 300 300 8" }, 10).SelectMany(k => k).ToArray());
			Assert.Equal("finals_games", game.Scene);
			// ganador_penaltis 1 names equipo1, which is Uruguay (id 1), as
			// PenaltiesDecideALevelKnockOutMatch shows for Match(5, 6, 1, 1, 1).
			Assert.Equal(1, quarters[0].ganador_penaltis);
			Assert.Equal(1, quarters[0].getGanador());
			Play(game, 1);
			Play(game, 1);
			// The semi-final and the final, each won 1-0, bring fase to 5.
			Assert.Equal(5, GlobalData.currenteurocup.fase);
			Assert.Contains("texture '' texture=oro", game.Screen());
			game.Run("click nextbutton", "wait 30");
			Assert.Equal("youwinLevel", game.Scene);
			Assert.Contains("object 'medal' texture=oro", game.Screen());
		});
	}

	[Fact]
	public void ATeamOutOnPenaltiesSeesTheRestPlayedToTheFinal()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			WinTheGroup(game);
			// These swipes aim further right (900 instead of 700) than in the winning test, and
			// the shoot-out is lost.
			Play(game, 0, Enumerable.Repeat(new[] { "swipe 480 100 900 300 8", "swipe 480 100 300 300 8" }, 10).SelectMany(k => k).ToArray());
			Assert.NotEqual(1, GlobalData.currenteurocup.fases[1].partidos[0].getGanador());
			// Knocked out in the quarter-finals, the cup stands at fase 3. The two following next
			// and Skip steps play the semi-finals and the final without us, reaching fase 5.
			Assert.Equal(3, GlobalData.currenteurocup.fase);
			game.Run("click nextbutton", "wait 30");
			Menus.Skip(game);
			game.Run("click nextbutton", "wait 30");
			Menus.Skip(game);
			Assert.Equal(5, GlobalData.currenteurocup.fase);
			// Every knock-out match, fases 1 onward, must be marked played.
			Assert.All(GlobalData.currenteurocup.fases.Skip(1).SelectMany(f => f.partidos), p => Assert.Equal(1, p.jugado));
			game.Run("click nextbutton", "wait 30");
			Assert.Equal("main_menu", game.Scene);
		});
	}

	static Partido Match(int a, int b, int ga, int gb, int penalties = 0)
	{
		return new Partido { equipo1 = a, equipo2 = b, goles1 = ga, goles2 = gb, jugado = 1, ganador_penaltis = penalties };
	}

	[Fact]
	public void StandingsGoByPointsThenHeadToHeadThenGoalDifferenceThenGoals()
	{
		Grupo g = new Grupo { equipos = Enumerable.Range(0, 4).Select(i => new Equipo { id = i }).ToList() };
		Partido[] games = { Match(0, 1, 0, 1), Match(2, 3, 5, 0), Match(0, 2, 3, 1), Match(1, 3, 0, 0), Match(0, 3, 2, 2), Match(1, 2, 0, 4) };
		// Rounds are built from pairs of the six games: starts 0, 2 and 4 give jornada ids 1, 2
		// and 3.
		g.jornadas = new[] { 0, 2, 4 }.Select(i => new Jornada { id = i / 2 + 1, partidos = games.Skip(i).Take(2).ToList() }).ToList();
		foreach (Partido p in games) g.procesarResultadoPartido(p);
		g.SortTeams();
		// 2 has 6 points; 0 and 1 have 4, and 1 beat 0 (though 0 beat 2, points come first); 3 has 2.
		Assert.Equal(new[] { 2, 1, 0, 3 }, g.equipos.Select(e => e.id));
		Equipo e2 = g.equipos[0];
		// Team 2's record: 5-0 win, 3-1 loss, 4-0 win. That gives 6 points, 10 for, 3 against, 3
		// played, 2 won, 0 drawn, 1 lost.
		Assert.Equal(new[] { 6, 10, 3, 3, 2, 0, 1 }, new[] { e2.puntos, e2.goles_favor, e2.goles_contra, e2.partidos_jugados, e2.partidos_ganados, e2.partidos_empatados, e2.partidos_perdidos });

		Grupo level = new Grupo { equipos = Enumerable.Range(0, 4).Select(i => new Equipo { id = i, puntos = 3 }).ToList() };
		level.equipos[0].goles_favor = 9;
		level.equipos[1].goles_favor = 5;
		level.equipos[2].goles_favor = 4; level.equipos[2].goles_contra = 1;
		level.equipos[3].goles_favor = 3;
		// The only recorded match is 1 beating 0 1-0. So head to head puts 1 above 0 although 0's
		// goal difference of 9 beats 1's 5.
		level.jornadas = new[] { new Jornada { partidos = new[] { Match(1, 0, 1, 0) }.ToList() } }.ToList();
		level.SortTeams();
		// Level on points: 1 beat 0 head to head; then goal difference (3 for 2 and 3), then goals for.
		Assert.Equal(new[] { 1, 0, 2, 3 }, level.equipos.Select(e => e.id));
	}

	[Fact]
	public void PenaltiesDecideALevelKnockOutMatch()
	{
		// When goals differ, the penalty value is ignored: 2-1 makes equipo1 (5) the winner and
		// 0-3 makes equipo2 (6) the winner.
		Assert.Equal(new[] { 5, 6 }, new[] { Match(5, 6, 2, 1).getGanador(), Match(5, 6, 2, 1).getPerdedor() });
		Assert.Equal(new[] { 6, 5 }, new[] { Match(5, 6, 0, 3).getGanador(), Match(5, 6, 0, 3).getPerdedor() });
		// At 1-1, penalty value 1 picks equipo1 and value 2 picks equipo2.
		Assert.Equal(new[] { 5, 6 }, new[] { Match(5, 6, 1, 1, 1).getGanador(), Match(5, 6, 1, 1, 1).getPerdedor() });
		Assert.Equal(new[] { 6, 5 }, new[] { Match(5, 6, 1, 1, 2).getGanador(), Match(5, 6, 1, 1, 2).getPerdedor() });
	}

	[Fact]
	public void ASavedCupLoadsBackAsItWasWritten()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Eurocup cup = XMLParser.loadDefaultEurocup();
			// The default cup has a first fase of 4 groups, then fases of 4, 2 and 2 knock-out
			// matches.
			Assert.Equal(new[] { 4, 4, 2, 2 }, cup.fases.Select(f => f.grupos != null ? f.grupos.Count : f.partidos.Count));
			cup.id = 2;
			cup.equipo = 7;
			cup.ShuffleTeams();
			Partido played = cup.fases[0].grupos[1].jornadas[2].partidos[1];
			played.goles1 = 3;
			played.jugado = 1;
			// A level knock-out match decided on penalties is saved too, so ganador_penaltis must
			// survive the round trip.
			cup.fases[2].partidos[1] = Match(3, 9, 1, 1, 2);
			cup.save();
			// With id 2, save writes eurocup2.xml, the file read back here.
			Eurocup back = XMLParser.loadSavedEurocup(Path.Combine(Application.persistentDataPath, "eurocup2.xml"));
			// The round trip passes when both cups print the same text.
			Assert.Equal(cup.ToString(), back.ToString());
			// The fresh folder holds only this cup, so exactly one competition is listed.
			Assert.Single(Eurocup.listCompetitions());
		});
	}
}
