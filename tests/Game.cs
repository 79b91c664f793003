// Test helpers. Fresh.Run runs a test body as a new start of the program: the game, its stand-ins, the host and
// this assembly are loaded anew, so every static holds its first value. Game drives a run through the host's
// commands, with PlayerPrefs and saves in a folder of its own and what the game prints captured.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
	static readonly string[] own = { "Game", "UnityEngine", "Stubs", "JSONParse", "example", "tests" };

	class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			return Array.IndexOf(own, name.Name) < 0 ? null : LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	public static void Run(Action body) { Invoke(body, new object[0]); }
	public static void Run(string folder, Action<string> body) { Invoke(body, new object[] { folder }); }

	static void Invoke(Delegate body, object[] args)
	{
		Type type = new Context().LoadFromAssemblyName(new AssemblyName("tests")).GetType(body.Method.DeclaringType.FullName);
		MethodInfo method = type.GetMethod(body.Method.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		FieldInfo single = type.GetField("<>9", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		object target = method.IsStatic ? null : single != null ? single.GetValue(null) : Activator.CreateInstance(type);
		try { method.Invoke(target, args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}
}

// The banner server stand-in, on the port that every run's HTTP proxy setting names; without it the game's
// requests fail as on a phone without network.
public class BannerServer : IDisposable
{
	static int port;
	readonly System.Diagnostics.Process process;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void SetProxy()
	{
		string set = Environment.GetEnvironmentVariable("GAME_TEST_PROXY_PORT");
		if (set == null)
		{
			System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			set = ((System.Net.IPEndPoint)free.LocalEndpoint).Port.ToString();
			free.Stop();
			Environment.SetEnvironmentVariable("GAME_TEST_PROXY_PORT", set);
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + set);
		}
		port = int.Parse(set);
	}

	public BannerServer()
	{
		string script = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "stubs", "BannerServer", "banner_server.py");
		process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", script + " " + port) { RedirectStandardOutput = true });
		process.StandardOutput.ReadLine();
	}

	public void Dispose() { process.Kill(); process.WaitForExit(); }
}

public class Game : IDisposable
{
	public Host host;
	public StringWriter printed = new StringWriter();
	public readonly string folder;
	readonly bool ownFolder;
	readonly TextWriter console = Console.Out;

	public static string NewFolder() { return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")); }

	public Game(string folder = null)
	{
		ownFolder = folder == null;
		this.folder = folder ?? NewFolder();
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(this.folder, "prefs.txt"));
		Environment.SetEnvironmentVariable("GAME_SAVES", Path.Combine(this.folder, "saves"));
		Console.SetOut(printed);
		host = new Host();
		host.Frame();
	}

	public string Run(params string[] commands)
	{
		string said = "";
		foreach (string c in commands) said += host.Run(c) + "\n";
		return said;
	}

	public string Screen() { return Run("screen"); }

	// Runs frames until the condition holds (at most the given number).
	public void Until(System.Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames && !condition(); i++) host.Frame();
		Assert.True(condition());
	}
	public string Scene { get { return Application.loadedLevelName; } }

	public void Dispose()
	{
		Console.SetOut(console);
		PlayerPrefs.Save();
		if (ownFolder && Directory.Exists(folder)) Directory.Delete(folder, true);
		Assert.Empty(Engine.errors);
	}
}

public static class Menus
{
	// On select_team: the flag that many places to the right, then next.
	public static string[] Pick(int steps)
	{
		var c = new System.Collections.Generic.List<string> { "wait 40" };
		for (int i = 0; i < steps; i++) { c.Add("key RightArrow"); c.Add("wait 6"); }
		c.Add("click nextbutton");
		c.Add("wait 20");
		return c.ToArray();
	}

	// Past the interstitial: its remove-ads screen, when it shows, is left with SKIP once that appears.
	public static void Skip(Game game)
	{
		game.Run("wait 20");
		if (game.Scene == "interstitial") game.Run("wait 130", "click SKIP", "wait 20");
	}

	// From the main menu to kick-off of a friendly: Uruguay against Brazil, hard, 3 minutes, 4-3-3.
	public static void Friendly(Game game, string mode = "FRIENDLY")
	{
		game.Run("wait 40", "click " + mode);
		game.Run(Pick(1));
		game.Run(Pick(2));
		game.Run("click boton_next_petit 1", "click boton_next_petit 1", "click boton_previous_petit 2", "click nextbutton", "wait 20");
		game.Run("click 433", "click nextbutton", "wait 20", "click nextbutton", "wait 30", "tap 500 300", "wait 20");
	}
}
