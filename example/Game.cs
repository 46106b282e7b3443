// The host's part: registers the scenes in build order, builds each from the game's scripts with
// their fields wired as a scene would, and plays them from typed commands, printing the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {

	/// <summary>
	/// Per-level tables, indexed by the level number 0 to 2 that LevelScene gets: the z of the
	/// finish line, ManagerScript.gametime and each vehicle's GameController.GameTime.
	/// </summary>
	static readonly float[] finishAt = { 120, 350, 350 }, managerTimes = { 20, 20, 30 }, controllerTimes = { 30, 30, 19 };
	/// <summary>
	/// One vehicle is built per entry and in this order, so a speed's index is the vehicle's number
	/// (Vehicle 0 runs at 10).
	/// </summary>
	static readonly float[] speeds = { 10, 14, 20 };
	/// <summary>
	/// Load runs many times (each test calls it); the flag keeps the build list from growing, so
	/// the indexes stay 0 Main Menu, 1 Vehicle Selection and 2 to 4 for Level 01 to 03.
	/// </summary>
	static bool registered;

	public static void Main() {
		// Makes parsing of wait arguments and the printed vectors use a dot as the decimal mark
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Load(0);
		Print();
		string line;
		// Stops at the end of input or once a script has called Application.Quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Piped input never shows on screen, so the line is echoed to keep the transcript
			// readable.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Command(line);
			if (!Engine.quit) Print();
		}
	}

	public static void Load(int index) {
		if (!registered) {
			registered = true;
			Engine.AddScene("Main Menu", MainMenuScene);
			Engine.AddScene("Vehicle Selection", VehicleSelectionScene);
			for (int i = 0; i < 3; i++) {
				int level = i;
				// A for loop shares one variable across its iterations, so without this copy every
				// lambda would see 3, past the end of the per-level tables.
				Engine.AddScene("Level 0" + (level + 1), () => LevelScene(level));
			}
		}
		// LoadLevel only records the request; this Frame builds the scene and runs its first
		// frame.
		Application.LoadLevel(index);
		Engine.Frame();
	}

	public static void Command(string line) {
		// A command is exactly two words split on single spaces; anything else, double spaces
		// included, leaves arg empty and falls through to the help text.
		string[] words = line.Trim().Split(' ');
		string arg = words.Length == 2 ? words[1] : "";
		KeyCode key;
		float seconds;
		if (words[0] == "click" && arg != "") {
			Click(arg);
		} else if (words[0] == "key" && Enum.TryParse(arg, out key)) {
			Input.keys.Add(key);
			Engine.Frame();
		} else if (words[0] == "wait" && float.TryParse(arg, out seconds)) {
			// Frames are 0.02 s, so wait 1 runs 50 frames and wait 18.5 runs 925; while timeScale
			// is 0 these frames pass but game time does not advance.
			for (int i = 0; i < Math.Round(seconds / 0.02f) && !Engine.quit; i++) Engine.Frame();
		} else {
			// No frame runs here, though Main still prints the screen.
			Console.WriteLine("commands: click NAME, key NAME, wait SECONDS");
		}
	}

	// A UI button calls what is wired to it; a 3D button is clicked by releasing the mouse over it.
	static void Click(string name) {
		// Only active objects are searched, so among buttons with the same name (Restart sits in
		// three dialogs) the one in the visible dialog is found.
		GameObject o = Engine.Objects.FirstOrDefault(x => x.name == name);
		if (o != null && o.GetComponent<Button>() != null) {
			o.GetComponent<Button>().onClick();
		} else if (o != null && o.GetComponent<Collider>() != null && Camera.main != null) {
			// The camera adds this offset to its own position and casts forward, so the ray passes
			// through the object's centre; the release lasts one frame.
			Input.mousePosition = o.transform.position - Camera.main.transform.position;
			Input.mouseUp = true;
		} else {
			Console.WriteLine("nothing clicked: " + name);
			return;
		}
		// One frame lets the scripts react to the click or the release.
		Engine.Frame();
	}

	public static void Print() {
		Console.WriteLine("== " + Engine.scene + " ==");
		foreach (GameObject o in Engine.Objects) {
			Text text = o.GetComponent<Text>();
			Transform t = o.transform;
			// Text objects show their string; colliders and anything turned away from +z show
			// position and facing; other objects show only their name, and hidden ones are
			// skipped.
			if (text != null) Console.WriteLine("  " + o.name + ": " + text.text);
			else if (o.GetComponent<Collider>() != null || t.forward.z < 0.9999f) Console.WriteLine("  " + o.name + " at " + t.position + " facing " + t.forward);
			else Console.WriteLine("  " + o.name);
		}
	}

	static GameObject At(string name, float x, float y, float z, GameObject parent = null) {
		GameObject o = new GameObject(name, parent);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Sphere(string name, float x, float y, float z, float radius, bool trigger, GameObject parent = null) {
		GameObject o = At(name, x, y, z, parent);
		SphereCollider c = o.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// Created inactive and with no parent; anything parented to it stays hidden until a script
	/// activates it.
	/// </summary>
	static GameObject Hidden(string name) {
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// The handler is a method of a script already added to the scene, so each script is created
	/// before its buttons.
	/// </summary>
	static GameObject UIButton(string name, Action onClick, GameObject parent = null) {
		GameObject o = new GameObject(name, parent);
		o.AddComponent<Button>().onClick = onClick;
		return o;
	}

	static Text Label(string name, GameObject parent = null) {
		return new GameObject(name, parent).AddComponent<Text>();
	}

	static void MainMenuScene() {
		GameObject camera = At("Main Camera", 0, 0, -10);
		// Camera.main finds the camera by this tag, and Click needs it for the 3D buttons.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		MainMenu menu = camera.AddComponent<MainMenu>();
		menu.playButton = Sphere("playButton", -2, 0, 0, 0.5f, false);
		menu.moreappsButton = Sphere("moreappsButton", 0, 0, 0, 0.5f, false);
		menu.feedbackButton = Sphere("feedbackButton", 2, 0, 0, 0.5f, false);
		menu.trans = Hidden("trans");
		menu.exitDialog = Hidden("exitDialog");
		// Parented to exitDialog, so these can only be clicked while that dialog is active.
		menu.exitDialogYesButton = Sphere("exitDialogYesButton", -1, -2, 0, 0.5f, false, menu.exitDialog);
		menu.exitDialogNoButton = Sphere("exitDialogNoButton", 1, -2, 0, 0.5f, false, menu.exitDialog);
		MainMenuScript ui = camera.AddComponent<MainMenuScript>();
		ui.hideAll = new[] { UIButton("Play", ui.ButtonPlay), UIButton("More", ui.ButtonMore), UIButton("Exit", ui.ButtonExit) };
		ui.exitDia = Hidden("exitDia");
		UIButton("Yes", ui.ButtonYes, ui.exitDia);
		UIButton("No", ui.ButtonNo, ui.exitDia);
		UIButton("Feedback", menu.SendFeedbackMail);
	}

	static void VehicleSelectionScene() {
		VehicleSelection vs = new GameObject("VehicleSelection").AddComponent<VehicleSelection>();
		vs.GOList = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Named the same way as a level's vehicles, which is how the host and the tests tell
			// which one is shown.
			vs.GOList[i] = new GameObject("Vehicle " + i);
			vs.GOList[i].AddComponent<VehicleRotate>();
		}
		new GameObject("turntable").AddComponent<RotateVehicle>().y = 30;
		vs.lockedBuses = new[] { Hidden("lock") };
		vs.lockedInfo = new GameObject("lockedInfo", vs.lockedBuses[0]);
		vs.diaBusLocked = Hidden("diaBusLocked");
		UIButton("OK", vs.ButtonOK, vs.diaBusLocked);
		vs.totalCash = Label("totalCash");
		vs.handling = Label("handling");
		vs.suspension = Label("suspension");
		vs.topSpeed = Label("topSpeed");
		vs.price = Label("price");
		vs.bus2Price = 150;
		vs.bus3Price = 300;
		UIButton("Next", vs.Show_Next);
		UIButton("Previous", vs.Show_Previous);
		// Placed under the lock, so Unlock can only be found while a locked vehicle is shown.
		UIButton("Unlock", vs.UnlockButton, vs.lockedBuses[0]);
		UIButton("Play", vs.Play);
		UIButton("Back", vs.BackButton);
	}

	// Level 01: rings tagged Ring, a bump on the road; Level 02: the boar crosses the road;
	// Level 03: rings with CatchRings and a short GameController timer.
	static void LevelScene(int level) {
		// The same ring count is the target for the manager, for each GameController and, in Level
		// 03, for each CatchRings.
		int rings = 3;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		ManagerScript m = camera.AddComponent<ManagerScript>();
		m.target = rings;
		m.gametime = managerTimes[level];
		GameObject hud = new GameObject("HUD");
		m.timeText = Label("timeText", hud);
		m.ScoreText = Label("ScoreText", hud);
		m.TotalearningText = Label("TotalearningText", hud);
		m.mainTimeText = Label("mainTimeText", hud);
		m.mainScoreText = Label("mainScoreText", hud);
		// Not given to the manager; the GameController of every vehicle writes into this one
		// label.
		Text timer = Label("TimerText", hud);
		m.btn_pause = UIButton("Pause", m.Btn_Paused);
		m.hideAll = new[] { hud, m.btn_pause };
		m.dia_pause = Hidden("dia_pause");
		UIButton("Resume", m.Btn_Resume, m.dia_pause);
		UIButton("Restart", m.Btn_Restart, m.dia_pause);
		UIButton("MainMenu", m.Btn_MainMenu, m.dia_pause);
		m.dia_success = Hidden("dia_success");
		UIButton("Next", m.Btn_Next, m.dia_success);
		UIButton("Restart", m.Btn_Restart, m.dia_success);
		UIButton("MainMenu", m.Btn_MainMenu, m.dia_success);
		m.dia_failed = Hidden("dia_failed");
		UIButton("Restart", m.Btn_Restart, m.dia_failed);
		UIButton("MainMenu", m.Btn_MainMenu, m.dia_failed);
		// A trigger of radius 3 that starts inactive.
		m.FinishLine = Sphere("finishLine", 0, 0, finishAt[level], 3, true);
		m.FinishLine.AddComponent<FinishLineCollect>().FinishLine = m.FinishLine;
		m.FinishLine.SetActive(false);

		m.activeVehicle = new GameObject[speeds.Length];
		for (int i = 0; i < speeds.Length; i++) {
			GameObject v = m.activeVehicle[i] = new GameObject("Vehicle " + i);
			v.tag = "ColliderDown";
			v.AddComponent<CharacterController>();
			MovingScript move = v.AddComponent<MovingScript>();
			move.speed = speeds[i];
			v.AddComponent<PlayerCollision>();
			GameController gc = move.gc = v.AddComponent<GameController>();
			gc.TimerText = timer;
			gc.GameTime = controllerTimes[level];
			gc.FinishLine = m.FinishLine;
			gc.Target = rings;
			gc.Health = 100;
		}

		// Rings come after the vehicles, so a ring's own Update sees the catch in the same frame.
		Text ringScore = level == 2 ? Label("ringScore") : null;
		for (int i = 1; i <= rings; i++) {
			// Rings sit at z 30, 60 and 90 with radius 2; with a vehicle's radius of 1, a vehicle
			// enters one when within 3 units of its centre.
			GameObject ring = Sphere(level == 0 ? "Ring" : "ring", 0, 0, 30 * i, 2, true);
			ring.AddComponent<ToreRotate>().y = 5;
			if (level == 0) ring.tag = "Ring";
			if (level == 2) {
				CatchRings catchRings = ring.AddComponent<CatchRings>();
				catchRings.ScoreText = ringScore;
				catchRings.FinishLine = m.FinishLine;
				catchRings.Target = rings;
			}
		}

		bool crossing = level == 1;
		// Level 02 puts the boar at x -20, z 100, the other levels at x 20, z 50; turning it 90
		// degrees about y points its forward at +x.
		GameObject boar = At("boar", crossing ? -20 : 20, 0, crossing ? 100 : 50);
		boar.tag = "animal";
		boar.AddComponent<CharacterController>();
		boar.AddComponent<BoarMove>().speed = 2;
		boar.transform.Rotate(0, 90, 0);
		// The fence is 6 units beyond the boar in x; with both radii 1, they touch once the boar's
		// centre passes x 24.
		if (!crossing) Sphere("fence", 26, 0, 50, 1, false).tag = "ColliderTop";
		// On the road at z 15, which a vehicle touches when within 1.5 units.
		if (level == 0) Sphere("bump", 0, 0, 15, 0.5f, false).tag = "ColliderTop";
	}
}
