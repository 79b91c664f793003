// The scenes, built in code: for each scene the game loads, the objects and components its scripts look up by
// name, tag or inspector field. Scene files are engine assets; only what the scripts need is here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Host passes Build to Engine.EndFrame, and Build lays out the named level with the objects,
/// names, tags and fields that level's scripts look up.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// A button on a UI panel that Host.Click can press by its object name while it is active in
	/// the hierarchy; pressing sends message to target.
	/// </summary>
	public class PanelButton { public GameObject button, target; public string message; }
	/// <summary>
	/// Only MainMenu adds to this list, and only on its first build: the promo panel's OK and
	/// Cancel buttons.
	/// </summary>
	public static List<PanelButton> panelButtons = new List<PanelButton>();
	/// <summary>
	/// Only the first main_menu build creates the input, promo, payment and music objects; later
	/// builds add just the MainMenu script.
	/// </summary>
	static bool persistentMade;

	/// <summary>
	/// Menu levels that need a single object carrying one script, keyed by level name.
	/// </summary>
	static readonly Dictionary<string, Type> screens = new Dictionary<string, Type>
	{
		{ "interstitial", typeof(Interstitial) }, { "select_controler", typeof(SelectController) }, { "select_team", typeof(SelectTeam) },
		{ "match_options", typeof(MatchOptions) }, { "select_tactic", typeof(SelectTactic) }, { "match_preview", typeof(MatchPreview) },
		{ "tutorial", typeof(Tutorial) }, { "credits", typeof(Credits) }, { "create_competition", typeof(CreateCompetition) },
		{ "group_list", typeof(GroupList) }, { "group_board", typeof(GroupBoard) }, { "group_games", typeof(GroupGames) },
		{ "finals_games", typeof(FinalsGames) },
	};

	public static void Build(string level)
	{
		switch (level)
		{
			case "main_menu": MainMenu(); break;
			case "dayStadiumLevel": case "nightStadiumLevel": case "dawnStadiumLevel": Stadium(); break;
			case "PenaltiesLevel": Penalties(); break;
			case "youwinLevel": Podium(); break;
			// Any other level must be a key of screens, or the dictionary lookup throws
			// KeyNotFoundException. The listed menus also get one or two display players.
			default:
				Make(level).AddComponent(screens[level]);
				if (level == "select_team" || level == "credits" || level == "match_preview") DisplayPlayer("player 1");
				if (level == "match_preview") DisplayPlayer("player 2");
				break;
		}
	}

	/// <summary>
	/// localPosition is set after parenting, so x, y, z are relative to the parent. energyBarMask
	/// at (0, -50, 100) under a camera at (0, 300, -600) lands at (0, 250, -500), provided the
	/// camera has no rotation or scale.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Resources.Load yields null for a missing path, which the cast passes through.
	/// </summary>
	static Texture2D Tex(string path) { return (Texture2D)Resources.Load(path, typeof(Texture2D)); }

	/// <summary>
	/// Adds one empty clip under each given name.
	/// </summary>
	static Animation Clips(GameObject go, params string[] names)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (string n in names) a.AddClip(new AnimationClip(), n);
		return a;
	}

	/// <summary>
	/// Adds a renderer, enabled unless told otherwise, and returns it so the caller can set its
	/// material.
	/// </summary>
	static Renderer Shown(GameObject go, bool enabled = true)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.enabled = enabled;
		return r;
	}

	// Each AudioSource field of the component gets a child of its own, so that its .audio is itself.
	static void Sounds(Component c)
	{
		// GetFields lists public fields, and each AudioSource field gets a child named after that
		// field.
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(c, Make(f.Name, c.gameObject).AddComponent<AudioSource>());
	}

	/// <summary>
	/// Radius is in the object's own units; the trigger flag decides between a trigger zone and a
	/// solid collider.
	/// </summary>
	static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = radius;
		s.isTrigger = trigger;
		return s;
	}

	static void MainMenu()
	{
		if (!persistentMade)
		{
			persistentMade = true;
			Make("CustomInputManager").AddComponent<CustomInputManager>();
			GameObject promo = Make("RenmeTraCrosspromo");
			RenmeTraCrosspromo crosspromo = promo.AddComponent<RenmeTraCrosspromo>();
			// gameID is parsed from mobileIntegration.PRODUCT_ID, so a non-numeric value throws
			// here.
			crosspromo.gameID = int.Parse(mobileIntegration.PRODUCT_ID);
			crosspromo.promoPanel = Make("promoPanel", promo);
			// The panel starts inactive, so Host cannot click its OK and Cancel buttons until
			// something activates it.
			crosspromo.promoPanel.SetActive(false);
			crosspromo.promoImage = Make("promoImage", crosspromo.promoPanel).AddComponent<UnityEngine.UI.Image>();
			panelButtons.Add(new PanelButton { button = Make("OK", crosspromo.promoPanel), target = promo, message = "buttonOKClicked" });
			panelButtons.Add(new PanelButton { button = Make("Cancel", crosspromo.promoPanel), target = promo, message = "buttonCancelClicked" });
			Make("InAppPayments").AddComponent<InAppPayments>();
			GameObject music = Make("MyUnitySingleton");
			music.AddComponent<AudioSource>();
			music.AddComponent<MyUnitySingleton>();
		}
		Make("MainMenu").AddComponent<global::MainMenu>();
	}

	static void DisplayPlayer(string name)
	{
		GameObject player = Make(name);
		Clips(player, "idle", "selectionScreen01");
		player.AddComponent<AnimationControllerSimple>();
		Shown(Make("player_normal_mesh", player));
		// The 'Player' tag lets scripts find these display figures by tag.
		player.tag = "Player";
	}

	/// <summary>
	/// The clip names every match footballer and the referee get.
	/// </summary>
	static readonly string[] playerClips = {
		"idle", "run", "celebration", "deception", "scorerCelebration", "gkIdle", "gkIdleBall", "gkRunBall", "card", "offside", "whistle",
		"save", "saveRight", "saveLeft", "gkIdleKick", "tackle", "fall", "throwInIdle", "fastthrowIn", "headShot", "runshot", "idleshot" };

	// A footballer: animations, hair meshes and materials for personalizer, the body mesh.
	static GameObject Footballer(string name, string body)
	{
		GameObject go = Make(name);
		Clips(go, playerClips);
		go.AddComponent<AnimationController>();
		personalizer p = go.AddComponent<personalizer>();
		// Five hair materials on the personalizer and eight hair child meshes, each with a
		// renderer.
		p.hairMaterial = new Material[5];
		for (int i = 0; i < 5; i++) p.hairMaterial[i] = new Material { name = "hair" + i };
		for (int i = 0; i < 8; i++) Shown(Make("hair" + i, go));
		Shown(Make(body, go));
		return go;
	}

	static void Stadium()
	{
		GameObject g = Make("Globals");
		Globals globals = g.AddComponent<Globals>();
		// Objects made while Engine.makingAsset is set are the templates that Globals.Start clones
		// with Instantiate.
		Engine.makingAsset = true;
		globals.tallMidLittle = new[] { Footballer("player", "player_normal_mesh") };
		globals.gk = Footballer("goalkeeper", "player_normal_mesh");
		// Each keeper gets a hand/ball_root chain, which Globals.getTransform finds in the clones.
		Make("ball_root", Make("hand", globals.gk));
		globals.gkVisitor = Footballer("goalkeeper", "player_normal_mesh");
		Make("ball_root", Make("hand", globals.gkVisitor));
		globals.refereeGO = Make("referee");
		Clips(globals.refereeGO, playerClips);
		globals.refereeGO.AddComponent<AnimationController>();
		Engine.makingAsset = false;
		globals.you_win = Tex("strikerGui/strikerHUD/you_win");
		globals.you_lose = Tex("strikerGui/strikerHUD/you_lose");
		globals.drawn_match = Tex("strikerGui/strikerHUD/drawn_match");
		globals.joystickBorder = Tex("strikerGui/strikerHUD/joystick_border");
		globals.goal = Banner();
		globals.cameraRepeat00 = ReplayCamera("cameraRepeat00");
		globals.cameraRepeat01 = ReplayCamera("cameraRepeat01");
		globals.cameraRepeat10 = ReplayCamera("cameraRepeat10");
		globals.cameraRepeat11 = ReplayCamera("cameraRepeat11");

		GameObject ball = Make("CompleteBall");
		ball.tag = "ball";
		Make("shadow_01", ball);
		Sphere(Make("ball", ball), 3, false);
		// Two arrows tagged 'arrow', which Globals.Start collects by tag.
		foreach (string arrow in new[] { "arrow1", "arrow2" }) { GameObject a = Make(arrow); a.tag = "arrow"; Shown(a); }
		Make("Joystick").AddComponent<Joystick>();
		Sounds(Make("AudioController").AddComponent<AudioController>());

		GameObject camera = Make("Main Camera", null, 0, 300, -600);
		camera.AddComponent<UnityEngine.Camera>();
		camera.AddComponent<global::Camera>();
		Make("energyBarMask", camera, 0, -50, 100);
		Make("accelerometerController").AddComponent<accelerometerController>();
		GameObject preview = Make("CameraPreview");
		Clips(preview, "preview");
		preview.AddComponent<CameraPreview>();
		GameObject crowd = Make("crowd");
		Clips(crowd, "cheer", "wave");
		crowd.AddComponent<RandomPlay>();
		// side takes -1 and then 1. That gives a goal trigger of radius 40 at z -710 and 710, and
		// a wider near-goal trigger of radius 90 at z -680 and 680.
		for (int side = -1; side <= 1; side += 2)
		{
			GameObject net = Make("soundGoal", null, 0, 0, side * 710);
			net.AddComponent<AudioSource>();
			net.AddComponent<soundGoal>();
			Sphere(net, 40, true);
			GameObject near = Make("soundCasiGoal", null, 0, 0, side * 680);
			Sounds(near.AddComponent<soundCasiGoal>());
			Sphere(near, 90, true);
		}
	}

	// The banner that shows a goal (its material's texture, blank here) and the end of a match.
	static GameObject Banner()
	{
		GameObject goal = Make("goal");
		Shown(goal, false).material.mainTexture = new Texture2D { name = "goal" };
		Clips(goal, "goal");
		return goal;
	}

	static GameObject ReplayCamera(string name)
	{
		GameObject go = Make(name);
		// Replay cameras start disabled; Globals.updateCameraReplay enables them one at a time.
		go.AddComponent<UnityEngine.Camera>().enabled = false;
		return go;
	}

	static void Penalties()
	{
		// The AudioController comes first, because the ball's audioController is looked up by name
		// below.
		Sounds(Make("AudioController").AddComponent<AudioController>());
		Control control = Make("Control").AddComponent<Control>();
		control.goal = Banner();
		control.you_win = Tex("strikerGui/strikerHUD/you_win");
		control.you_lose = Tex("strikerGui/strikerHUD/you_lose");
		Make("guiPenalty").AddComponent<guiPenalty>();

		// The ball root sits at z 560 with its collider child 2 units up.
		GameObject ball = Make("CompleteBall", null, 0, 0, 560);
		Sphere(Make("ball", ball, 0, 2, 0), 3, false);
		ballPhysics physics = ball.AddComponent<ballPhysics>();
		physics.arrow = Make("arrow");
		Shown(physics.arrow);
		physics.audioController = GameObject.Find("AudioController").GetComponent<AudioController>();

		GameObject gk = Footballer("gk", "striker3d_avatar_GK_01");
		// The keeper stands at z 680, behind the ball, with a trigger sphere of radius 18 at 20
		// units up.
		gk.transform.position = new Vector3(0, 0, 680);
		GameObject touch = Make("collision", gk, 0, 20, 0);
		Sphere(touch, 18, true);
		touch.AddComponent<collision>();
		GateKeeperAI keeper = gk.AddComponent<GateKeeperAI>();
		// The keeper script is wired to the AnimationController that Footballer added to the same
		// object.
		keeper.animation = gk.GetComponent<AnimationController>();
		keeper.ball = ball;
		keeper.arrow = Make("keeperArrow");
		Shown(keeper.arrow);
	}

	static void Podium()
	{
		Champions champions = Make("Champions").AddComponent<Champions>();
		// The medal's material is handed to Champions along with the three medal textures.
		champions.medal = Shown(Make("medal")).material;
		champions.oro = Tex("newGUI/oro");
		champions.plata = Tex("newGUI/plata");
		champions.bronce = Tex("newGUI/bronce");
		DisplayPlayer("player 1");
	}
}
