// The host: does the engine's part for the game. It loads the scenes (built in code by Scenes), runs frames on
// the simulated clock (Start, Update, coroutines, triggers, OnGUI, then destruction and level loading) and turns
// typed commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	public bool quit;
	List<string> said = new List<string>();

	public Host()
	{
		Application.LoadLevel("main_menu");
		said.Add("scene " + Engine.EndFrame(Scenes.Build));
	}

	public void Frame()
	{
		Input.NextFrame();
		Engine.BeginFrame();
		Engine.DrawGUI();
		string level = Engine.EndFrame(Scenes.Build);
		if (level != null) said.Add("scene " + level);
		if (Engine.quitRequested && !quit) Quit();
	}

	void Quit()
	{
		Engine.SendToAll("OnApplicationQuit");
		PlayerPrefs.Save();
		quit = true;
		said.Add("quit");
	}

	public void Frames(int n) { for (int i = 0; i < n && !quit; i++) Frame(); }

	// Runs one command and returns what it has to say: the scene changes, the screen, or an error.
	public string Run(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (a.Length > 0) Execute(a);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			said.Add("? " + line + ": " + e.Message);
		}
		string text = string.Join("\n", said);
		said.Clear();
		return text;
	}

	void Execute(string[] a)
	{
		switch (a[0])
		{
			case "screen": Frame(); said.AddRange(ScreenLines()); break;
			case "click":
				int n;
				bool numbered = a.Length > 2 && int.TryParse(a[a.Length - 1], out n);
				Click(string.Join(" ", a, 1, a.Length - (numbered ? 2 : 1)), numbered ? int.Parse(a[a.Length - 1]) : 1);
				break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
				Input.keys.Add(k);
				Frame();
				Input.keys.Remove(k);
				Frame();
				break;
			case "tap": Press(new Vector2(F(a[1]), UnityEngine.Screen.height - F(a[2]))); break;
			case "swipe": Swipe(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), int.Parse(a[5])); break;
			case "axis": Input.axes[a[1]] = F(a[2]); Frame(); break;
			case "button": if (a[2] == "1") Input.buttons.Add(a[1]); else Input.buttons.Remove(a[1]); Frame(); break;
			case "pads": Device(a); Frame(); break;
			case "tilt": Input.acceleration = new Vector3(F(a[1]), F(a[2]), a.Length > 3 ? F(a[3]) : -1); Frame(); break;
			case "moga": Device(a); Frame(); break;
			case "wait": Frames(int.Parse(a[1])); break;
			case "home":
				Engine.SendToAll("OnApplicationFocus", false);
				Engine.SendToAll("OnApplicationPause", true);
				Frame();
				Engine.SendToAll("OnApplicationPause", false);
				Engine.SendToAll("OnApplicationFocus", true);
				Frame();
				break;
			case "quit": Quit(); break;
			default: said.Add("? unknown command " + a[0]); break;
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public List<string> ScreenLines()
	{
		List<string> lines = GUI.draws.Select(d => d.ToString()).ToList();
		lines.AddRange(Engine.objects.Where(o => o.activeInHierarchy && o.renderer != null && o.renderer.enabled && o.renderer.material.mainTexture != null)
			.Select(o => "object '" + o.name + "' texture=" + o.renderer.material.mainTexture.name).Distinct());
		lines.AddRange(Scenes.panelButtons.Where(b => b.button.activeInHierarchy).Select(b => "panel button '" + b.button.name + "'"));
		return lines;
	}

	// Clicks the n-th button drawn last frame whose label, style or texture is the name, or a panel button.
	public void Click(string name, int n)
	{
		foreach (Scenes.PanelButton b in Scenes.panelButtons)
			if (b.button.name == name && b.button.activeInHierarchy)
			{
				b.target.SendMessage(b.message);
				Frame();
				return;
			}
		GUIDraw d = GUI.draws.Where(x => x.kind == "button" && x.enabled && (x.text == name || x.style == name || x.texture == name)).Skip(n - 1).FirstOrDefault();
		if (d == null) throw new ArgumentException("no button " + name + " on the screen");
		Press(new Vector2(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2));
	}

	// A touch that goes down for one frame and comes up the next, where GUI buttons see it (GUI coordinates).
	void Press(Vector2 gui)
	{
		Input.pointer = new Vector2(gui.x, UnityEngine.Screen.height - gui.y);
		Input.pointerDown = true;
		Frame();
		Input.pointerDown = false;
		GUI.click = gui;
		Frame();
	}

	// Down at from, moving to to over the frames, then up (Input coordinates).
	void Swipe(Vector2 from, Vector2 to, int frames)
	{
		Input.pointerDown = true;
		for (int i = 0; i < frames && !quit; i++)
		{
			float t = frames > 1 ? (float)i / (frames - 1) : 1;
			Input.pointer = from + (to - from) * t;
			Frame();
		}
		Input.pointerDown = false;
		Frame();
	}

	// Gamepads: N pads, or the MOGA pad, which the phone lists among its joysticks too when connected.
	public static void Device(string[] a)
	{
		if (a[0] == "pads")
		{
			Input.joysticks = Enumerable.Range(1, int.Parse(a[1])).Select(i => "pad " + i).ToArray();
			return;
		}
		switch (a[1])
		{
			case "connect": Controller.connected = true; Input.joysticks = Input.joysticks.Append("MOGA").ToArray(); break;
			case "disconnect": Controller.connected = false; Input.joysticks = Input.joysticks.Where(j => j != "MOGA").ToArray(); break;
			case "axis": Controller.axisValues[int.Parse(a[2])] = F(a[3]); break;
			case "press": Controller.pressed.Add(int.Parse(a[2])); break;
			case "release": Controller.pressed.Remove(int.Parse(a[2])); break;
		}
	}
}
