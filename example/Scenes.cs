// The game's four scenes, laid out in code as the Unity editor would hold them, with only what the
// scripts look up, bind or need. Art and sounds are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder creates its objects as roots or as children, binds the scripts' fields to them and
/// returns; Host.LoadScene runs the builder and only afterwards wakes the roots that were left
/// active.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("Menu", Menu);
		// Game and Free share one builder, and only GameManager.initState differs between them:
		// LookToStart for the story and FreeMode for free play.
		Host.RegisterScene("Game", () => Game(GameState.LookToStart));
		Host.RegisterScene("Free", () => Game(GameState.FreeMode));
		Host.RegisterScene("Rover", Rover);
	}

	/// <summary>
	/// The parent is set before localPosition, so position is relative to the parent, or is the
	/// world position for a root. An object built with active false is passed over when LoadScene
	/// wakes the active roots, so its scripts are not woken at load.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static Text Label(string name, Transform parent, string text)
	{
		var label = Add<Text>(Obj(name, parent));
		label.text = text;
		return label;
	}

	static Image Picture(string name, Transform parent, bool active = true)
	{
		return Add<Image>(Obj(name, parent, Vector3.zero, active));
	}

	/// <summary>A gaze button: an Image, a Button with the listener, and its "Text".</summary>
	static Button GazeButton(string name, Transform parent, UnityAction onClick, bool active = true)
	{
		var go = Picture(name, parent, active).gameObject;
		var button = Add<Button>(go);
		// A null onClick leaves the button with no listener here, as for Reset, the intro's Button
		// and every dialog button.
		if (onClick != null) button.onClick.AddListener(onClick);
		// The child is always named Text and shows the upper-cased name, so "ShowSettings" reads
		// "SHOWSETTINGS".
		Label("Text", go.transform, name.ToUpper());
		return button;
	}

	static AutoTypePro Typer(GameObject go, Text text)
	{
		var auto = Add<AutoTypePro>(go);
		auto.text = text;
		auto.letterPauseTime = 0.02f;
		return auto;
	}

	/// <summary>
	/// Every scene hangs this Head 1.7 above an object named Player, which gives the Player/Head
	/// path that Headset.Look turns. The GazePointer's loading image is a child of the head.
	/// </summary>
	static Transform Head(Transform player)
	{
		var head = Obj("Head", player, new Vector3(0, 1.7f, 0));
		Add<Camera>(head);
		var pointer = Add<GazePointer>(head);
		pointer.isAutoClickOnce = true;
		pointer.loadingImage = Picture("Loading", head.transform);
		return head.transform;
	}

	/// <summary>
	/// The Menu builder adds only a GazeInputModule and not this, so in Menu no Cardboard listens
	/// for the back button.
	/// </summary>
	static void HeadsetInput()
	{
		Add<GazeInputModule>(Obj("EventSystem"));
		Add<CardboardBack>(Add<Cardboard>(Obj("Cardboard")).gameObject);
	}

	/// <summary>
	/// Menu and Game call this, but Rover does not, so the Rover scene has no SoundManager.
	/// </summary>
	static void Sound()
	{
		var manager = Add<SoundManager>(Obj("SoundManager"));
		manager.bgm = Add<CardboardAudioSource>(Obj("BGM", manager.transform));
		manager.bgm.clip = new AudioClip("mars_music");
		manager.sfx = Add<CardboardAudioSource>(Obj("SFX", manager.transform));
		manager.sfx.clip = new AudioClip("mars_wind");
	}

	static void Menu()
	{
		Head(Obj("Player").transform);
		Add<GazeInputModule>(Obj("EventSystem"));
		Sound();
		// The menu stands 3 units ahead of the origin at head height, so a player at the origin
		// who looks level with yaw 0 faces it.
		var menu = Add<Menu>(Obj("Menu", null, new Vector3(0, 1.7f, 3)));
		var m = menu.transform;
		menu.progress = Picture("Progress", m);
		menu.loadingText = Label("LoadingText", m, "LOADING...");
		menu.loadingText.gameObject.SetActive(false);
		GazeButton("Story", m, menu.LoadStoryMode);
		GazeButton("Free", m, menu.LoadFreeMode);
		GazeButton("Rover", m, menu.LoadRoverMode);
		GazeButton("ShowSettings", m, menu.ShowSettings);
		GazeButton("Rate", m, menu.Rate);
		GazeButton("About", m, menu.About);
		// Settings starts inactive, so its buttons and CanvasGroup are not woken at load.
		menu.settings = Obj("Settings", m, Vector3.zero, false);
		Add<CanvasGroup>(menu.settings);
		var s = menu.settings.transform;
		GazeButton("HideSettings", s, menu.HideSettings);
		// The four music and sound buttons hand their Images to Menu, and their lambdas pass a
		// fixed true or false.
		menu.musicOn = GazeButton("MusicOn", s, () => menu.SetMusic(true)).GetComponent<Image>();
		menu.musicOff = GazeButton("MusicOff", s, () => menu.SetMusic(false)).GetComponent<Image>();
		menu.soundOn = GazeButton("SoundOn", s, () => menu.SetSound(true)).GetComponent<Image>();
		menu.soundOff = GazeButton("SoundOff", s, () => menu.SetSound(false)).GetComponent<Image>();
	}

	/// <summary>
	/// This builds name/MenuCanvas/Panel/Text, inactive, 2 units ahead at head height. The Game
	/// builder later finds the panel and its text again by these paths.
	/// </summary>
	static GameObject Cutscene(CutsceneManager manager, string name, string text)
	{
		var cutscene = Obj(name, manager.transform, new Vector3(0, 1.7f, 2), false);
		Label("Text", Obj("Panel", Obj("MenuCanvas", cutscene.transform).transform).transform, text);
		return cutscene;
	}

	static void Game(GameState initState)
	{
		var player = Obj("Player");
		var p = player.transform;
		var head = Head(p);
		var eyes = Obj("Main Camera", head);
		// The two eye cameras sit 0.03 on either side of the Main Camera object, which puts them
		// 0.06 apart.
		Add<Camera>(Obj("Main Camera Left", eyes.transform, new Vector3(-0.03f, 0, 0)));
		Add<Camera>(Obj("Main Camera Right", eyes.transform, new Vector3(0.03f, 0, 0)));
		Add<PlayerControl>(player);
		Add<GazeFPSControl>(player).head = head.gameObject;
		var body = Add<Body>(Obj("Body", p));
		body.head = head.gameObject;
		var anim = Add<PlayerAnim>(player);
		anim.anims = new Anim[4];
		string[] anims = { "idle", "walk", "run", "work" };
		// Entry i gets the name anims[i] and a child of Body with the same name, so 0 is idle, 1
		// walk, 2 run and 3 work.
		for (int i = 0; i < 4; i++) anim.anims[i] = new Anim { name = anims[i], animObj = Obj(anims[i], body.transform) };
		// The menu sits 0.3 above the player's feet, directly below the head at 1.7. Looking at it
		// therefore takes a pitch past GazeFPSControl's default autoStopAngle of 30, which halts
		// walking.
		var fpsMenu = Add<GazeFPSMenu>(Obj("FirstPersonMenu", p, new Vector3(0, 0.3f, 0)));
		fpsMenu.head = head.gameObject;
		var f = fpsMenu.transform;
		fpsMenu.buttonStand = GazeButton("Stand", f, fpsMenu.OnStand).gameObject;
		fpsMenu.buttonWalk = GazeButton("Walk", f, fpsMenu.OnWalk).gameObject;
		fpsMenu.buttonRun = GazeButton("Run", f, fpsMenu.OnRun).gameObject;
		fpsMenu.buttonJump = GazeButton("Jump", f, fpsMenu.OnJump).gameObject;
		fpsMenu.buttonReset = GazeButton("Reset", f, null).gameObject;

		Add<Greyman.OffScreenIndicator>(Obj("OffscreenIndicator"));
		var gm = Add<GameManager>(Obj("GameManager"));
		gm.initState = initState;
		// This reads the PlayerControl added to the player above, so that Add has to come first or
		// the field gets null.
		gm.player = player.GetComponent<PlayerControl>();
		// The story's objects lie along +z from the origin: CrashedLander at 25, FixCuriosityAnim
		// at 58, Curiosity at 60, RoverStatic and Rover at 90, and Lander02 at 200. All except
		// CrashedLander start inactive.
		gm.crashedLander = Obj("CrashedLander", null, new Vector3(0, 0, 25)).transform;
		var curiosity = Add<CuriosityControl>(Obj("Curiosity", null, new Vector3(0, 0, 60), false));
		curiosity.optic = Add<Animator>(Obj("Optic", curiosity.transform)).gameObject;
		curiosity.antenne = Add<Animator>(Obj("Antenna", curiosity.transform)).gameObject;
		gm.curiosity = curiosity.transform;
		gm.fixCuriosityAnim = Obj("FixCuriosityAnim", null, new Vector3(0, 0, 58), false).transform;
		gm.fixCuriosityUI = Obj("FixCuriosityUI", null, Vector3.zero, false).transform;
		var panel = Obj("Panel", Obj("Canvas", gm.fixCuriosityUI).transform).transform;
		Label("ProgressText", panel, "");
		Picture("Progress", panel);
		gm.lander02 = Add<Target>(Obj("Lander02", null, new Vector3(0, 0, 200), false)).transform;
		gm.roverStatic = Obj("RoverStatic", null, new Vector3(0, 0, 90), false).transform;
		// In this scene the Rover object carries only an EngineSound, unlike the Rover scene,
		// which adds a Rigidbody and a CarController.
		var engine = Add<EngineSound>(Obj("Rover", null, new Vector3(0, 0, 90), false));
		engine.engineStart = new AudioClip("engine_start");
		engine.engineLoop = new AudioClip("engine_loop");
		gm.rover = engine.transform;

		var cutscenes = Add<CutsceneManager>(Obj("CutsceneManager"));
		var look = Cutscene(cutscenes, "LookToStart", "Look at a button and hold your gaze to press it.");
		var lookPanel = look.transform.Find("MenuCanvas/Panel");
		// The typer writes into the LookToStart text, which was found through the path that
		// Cutscene builds.
		Typer(lookPanel.Find("Text").gameObject, lookPanel.Find("Text").GetComponent<Text>());
		// The two buttons hand GameManager a state's name as a string, WelcomeToMars or HowToPlay,
		// and each of these is a GameState value.
		GazeButton("WelcomeToMars", lookPanel, () => gm.ChangeState("WelcomeToMars"));
		GazeButton("HowToPlay", lookPanel, () => gm.ChangeState("HowToPlay"));
		var welcome = Cutscene(cutscenes, "WelcomeToMars", "WELCOME TO MARS");
		var ready = Cutscene(cutscenes, "ReadyToStart", "READY TO START");
		// WelcomeToMars and ReadyToStart fade in and out, and each fader gets the CanvasGroup
		// added to its own object.
		foreach (var fade in new[] { welcome, ready }) Add<CanvasFadeInOut>(fade).canvasGroup = Add<CanvasGroup>(fade);
		var howToPlay = Cutscene(cutscenes, "HowToPlay", "");
		var intro = Cutscene(cutscenes, "Intro", "");
		// HowToPlay and Intro get a fade-out and a typer that writes into their own panel text,
		// which starts empty.
		foreach (var typed in new[] { howToPlay, intro })
		{
			Add<CanvasFadeOut>(typed).canvasGroup = Add<CanvasGroup>(typed);
			Typer(typed, typed.transform.Find("MenuCanvas/Panel/Text").GetComponent<Text>());
		}
		// Intro's Button starts inactive and has no listener.
		GazeButton("Button", intro.transform.Find("MenuCanvas/Panel"), null, false);
		// Each entry's name is its object's name. These names are also the first five GameState
		// values, in the same order.
		cutscenes.cutscenes = new[] { look, welcome, howToPlay, ready, intro }
			.Select(cs => new Cutscene { name = cs.name, cutscene = cs }).ToArray();
		var dialogues = Add<DialogueManager>(Obj("DialogueManager"));
		dialogues.welcomeToMars = welcome;
		dialogues.howToPlay = howToPlay;

		var ui = Add<UIManager>(Obj("UIManager"));
		// Prefabs is an inactive root, so the dialog templates under it are never woken when the
		// scene loads.
		var prefabs = Obj("Prefabs", null, Vector3.zero, false).transform;
		ui.messageBoxPrefab = Box("MessageBox", prefabs, "Button");
		ui.queryPrefab = Box("Query", prefabs, "Button01", "Button02");
		HeadsetInput();
		Sound();
	}

	/// <summary>A dialog prefab: "Canvas/Panel/Text", typed, and its buttons.</summary>
	static GameObject Box(string name, Transform parent, params string[] buttons)
	{
		var box = Obj(name, parent);
		var panel = Obj("Panel", Obj("Canvas", box.transform).transform).transform;
		var text = Label("Text", panel, "");
		Typer(text.gameObject, text);
		foreach (string button in buttons) GazeButton(button, panel, null);
		return box;
	}

	static void Rover()
	{
		// The player stands 1 unit up here, so the head ends up at 2.7.
		Head(Obj("Player", null, new Vector3(0, 1, 0)).transform);
		var rover = Obj("Rover");
		Add<Rigidbody>(rover).mass = 1000;
		var car = Add<CarController>(rover);
		var engine = Add<EngineSound>(rover);
		engine.engineStart = new AudioClip("engine_start");
		engine.engineLoop = new AudioClip("engine_loop");
		string[] wheels = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		car.wheelColliders = new Transform[4];
		car.wheelTransforms = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Even i is left (x -1) and odd i is right; i below 2 is front (z 1.5) and the rest
			// are rear (z -1.5). That gives 0 FL, 1 FR, 2 RL and 3 RR, matching wheels[i].
			var at = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f);
			car.wheelColliders[i] = Add<WheelCollider>(Obj(wheels[i], rover.transform, at)).transform;
			// The wheel models are made at the rover's origin; only the colliders get the corner
			// positions.
			car.wheelTransforms[i] = Obj(wheels[i] + "Model", rover.transform).transform;
		}
		// Controls is a root and not a child of Rover, so the buttons do not follow the rover's
		// transform.
		var controls = Obj("Controls", null, new Vector3(0, 1, 2)).transform;
		GazeButton("Throttle", controls, car.ApplyThrottle);
		GazeButton("Brake", controls, car.Brake);
		GazeButton("PointBrake", controls, car.PointBrake);
		GazeButton("NoBrake", controls, car.NoBrake);
		// The lambdas read car.maxSteer at each click, negative for left and positive for right.
		GazeButton("SteerLeft", controls, () => car.Steer(-car.maxSteer));
		GazeButton("SteerRight", controls, () => car.Steer(car.maxSteer));
		HeadsetInput();
	}
}
