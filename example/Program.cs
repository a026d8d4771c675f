// Plays Unity's part for this game: builds each level in code, and turns typed lines into clicks, keys and time.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Reads commands until a script calls Application.Quit or input ends; each trimmed line is one
	/// command.
	/// </summary>
	public static void Main () {
		Begin();
		string line;
		while(!Application.hasQuit && (line = Console.ReadLine()) != null) Do(line.Trim());
	}

	public static void Begin () {
		// Build must be registered before the first frame, because Frame calls Engine.build as
		// soon as a level name is pending. LoadLevel only records "Loading", and the Frame(0)
		// below builds it.
		Engine.build = Build;
		Application.hasQuit = false;
		Application.LoadLevel("Loading");
		Engine.Frame(0);
	}

	// "<object> <method>", "key <KeyCode>", "wait <seconds>" or "load <level>".
	public static void Do (string line) {
		// LastIndexOf splits at the last space, so names with spaces still work: "Main Camera X"
		// gives what = "Main Camera" and arg = "X". With no space, k is -1, what is empty and arg
		// is the whole line.
		int k = line.LastIndexOf(' ');
		string what = line.Substring(0, Math.Max(k, 0)), arg = line.Substring(k + 1);
		// Wait time becomes fixed 0.02 s frames: "wait 2.5" gives 125 frames and "wait 2.9" gives
		// 145, so a 3-second Invoke fires only at "wait 3".
		if(what == "wait") for(int n = (int)MathF.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 50); n > 0; n--) Engine.Frame(0.02f);
		else if(what == "key") Engine.keys.Add(Enum.Parse<KeyCode>(arg));
		else if(what == "load") Application.LoadLevel(arg);
		else if(GameObject.Find(what) is GameObject o) Engine.SendAll(o, arg);
		else Console.WriteLine("no active object " + what);
		// Every command ends with a zero-time frame. This lets Update see a queued key before
		// Frame clears it, and lets a requested level load before the next line.
		Engine.Frame(0);
	}

	/// <summary>
	/// activeSelf is set directly, so an object that starts hidden prints nothing. Inactive objects
	/// are skipped by Find and by Engine's per-frame lists.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, float x = 0, float z = 0) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, 0, z);
		o.activeSelf = active;
		return o;
	}

	static void Build (string level) {
		// LoadingBarMoment runs once 3 seconds of wait time have passed.
		if(level == "Loading") Make("LoadingBar").AddComponent<Loading>().Invoke("LoadingBarMoment", 3);
		if(level == "MainMenu") {
			GameObject m = Make("MainMenu");
			MainMenu menu = m.AddComponent<MainMenu>();
			menu.sou = Make("Sound", m, false);
			menu.mut = Make("Mute", m, false);
			GameObject settings = Make("Settings", m, false);
			menu.steering = Make("SteeringOn", settings, false);
			menu.tilt = Make("TiltOn", settings, false);
			menu.button = Make("ButtonsOn", settings, false);
			menu.loading = Make("LoadingPanel", m, false);
			menu.quit = Make("QuitPanel", m, false);
			menu.aud = m.AddComponent<AudioSource>();
			menu.click = new AudioClip { name = "click" };
			Make("OpenIAB").AddComponent<InAppBtn>();
		}
		// Any other level name, such as GunSelection, builds an empty scene.
		if(level != "Game") return;
		GameObject canvas = Make("Canvas"), cam = Make("Main Camera", null, true, 0, -10);
		canvas.AddComponent<UI>();
		// Builds Panel0 to Panel19 under the canvas; only Panel18 and Panel19 start active.
		for(int i = 0; i < 20; i++) Make("Panel" + i, canvas, i > 17);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().fieldOfView = 65;
		GameObject body = Make("SniperBody", Make("Gun", cam));
		body.AddComponent<SniperBody>();
		for(int i = 0; i < 3; i++) Make("Body" + i, body);
		GameObject hostage = Make("Hostage"), waypoints = Make("Waypoints");
		// The controller is rerun every frame: it sets Speed to 5 while Run is true and to 0
		// otherwise.
		hostage.AddComponent<Animator>().controller = a => a.SetFloat("Speed", a.GetBool("Run") ? 5 : 0);
		hostage.AddComponent<BoxCollider>();
		hostage.AddComponent<Rigidbody>();
		hostage.AddComponent<Hostage>().waypoints = waypoints.transform;
		for(int i = 0; i < 3; i++) {
			// Places Waypoint0 at (0, 10), Waypoint1 at (10, 10) and Waypoint2 at (10, 20) in x
			// and z, with the hostage at the origin.
			GameObject w = Make("Waypoint" + i, waypoints, true, i > 0 ? 10 : 0, i > 1 ? 20 : 10);
			w.tag = "WayPoint";
			w.AddComponent<BoxCollider>();
		}
		// Sits at z = 50, straight ahead of the camera at z = -10.
		Make("Billboard", null, true, 0, 50).AddComponent<LookAtCamera>();
		Make("on");
		Make("Off").AddComponent<Off>();
	}
}
