// The start: it plays the engine's part, building the game's levels in code as ../shared/SCENES.md
// lays them out, and runs frames for the commands read from standard input.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// One GUIStyle per name, in this order, forms the shared skin's custom styles; GUI.Button
	/// writes its style's name into the screen, so buttons show by these names.
	/// </summary>
	static readonly string[] styles = { "text", "play", "more_games", "rate", "exit", "leaderboard",
		"facebook", "twitter", "sound_on", "sound_off", "next", "previous", "back", "unlock_bike2",
		"unlock_bike3", "pause", "restart", "resume", "menu", "fire", "boost", "yes", "no",
		"buy_missiles3", "style24", "style25", "style26", "buy_missiles1", "buy_missiles2", "continue" };
	/// <summary>
	/// Made anew by Start and put by Add into each script field of type GUISkin.
	/// </summary>
	static GUISkin skin;

	public static void Main ()
	{
		Console.Write (Start ());
		string line;
		// Stops at the end of input or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Console.Write (Run (line));
	}

	/// <summary>A fresh engine running level 0 for a frame; returns the screen.</summary>
	public static string Start ()
	{
		// Must come before Engine.Reset, which loads level 0 through Build, where Add hands this
		// skin to the scripts.
		skin = new GUISkin { name = "skin", customStyles = Array.ConvertAll (styles, s => new GUIStyle { name = s }) };
		// Clears event handlers and sign-ins left by an earlier run.
		Prime31.StandIns.Reset ();
		Engine.Reset (Build);
		Engine.Frame ();
		return Shown ();
	}

	/// <summary>Runs one command's frames; returns the screen.</summary>
	public static string Run (string command)
	{
		string[] w = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Two frames by default: a level asked for in the first frame loads at its end, and the
		// second starts the new level's scripts and draws them, so a click that changes level
		// shows the new one.
		int frames = 2;
		switch (w.Length == 0 ? "" : w [0]) {
		case "wait":
			// Counts frames of the unscaled 0.02 s: wait 1.5 gives 75, and wait 0.01 rounds 0.5 to
			// even, so no frame runs.
			frames = (int)Math.Round (Number (w [1]) / Engine.frame);
			break;
		case "click":
			Engine.click = new Vector2 (Number (w [1]), Number (w [2]));
			break;
		case "touch":
			// Flips y to count from the bottom, as Input.GetTouch reports it: touch 100 50 gives
			// (100, 430) on the 480-high screen.
			Engine.touch = new Vector2 (Number (w [1]), UnityEngine.Screen.height - Number (w [2]));
			break;
		case "hold":
			Engine.mouseDown = true;
			break;
		case "release":
			Engine.mouseUp = true;
			break;
		case "key":
			Engine.key = w [1];
			break;
		case "tilt":
			// Engine.Frame never clears tilt, so it holds until the next tilt command, while the
			// other inputs last one frame.
			Engine.tilt = Number (w [1]);
			break;
		case "hit":
			// Both names must match active objects; each side gets the messages only if the other
			// has a Collider.
			Engine.hit = new [] { w [1], w [2] };
			break;
		default:
			return "commands: wait S, click X Y, touch X Y, hold, release, key NAME, tilt X, hit A B\n";
		}
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Frame ();
		return Shown ();
	}

	static float Number (string text)
	{
		// Invariant culture keeps the decimal point a dot whatever the machine's locale.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>The last frame's draws, then each active root object: name, position, yaw.</summary>
	static string Shown ()
	{
		StringBuilder s = new StringBuilder ("== level " + Application.loadedLevel + "\n");
		foreach (string draw in Engine.draws)
			s.Append (draw).Append ('\n');
		// Prefabs are out of Engine.objects and children are skipped, so only the level's active
		// top-level objects are listed.
		foreach (GameObject o in Engine.objects)
			if (o.activeInHierarchy && o.transform.parent == null)
				s.Append (o.name + " " + o.transform.position + " yaw " + o.transform.eulerAngles.y + "\n");
		return s.ToString ();
	}

	/// <summary>
	/// Called by Engine.Load with the level index; every index above 1 builds the same race.
	/// </summary>
	static void Build (int level)
	{
		if (level == 0) {
			GameObject splash = Make ("Splash", 0, 0, 0);
			Add<Socialmedia> (splash);
			Add<GameCenter> (splash);
			Add<MoodyGoogleAdmobScript> (splash);
		} else if (level == 1) {
			GameObject menu = Make ("Mainmenu", 0, 0, 0);
			menu.AddComponent<AudioSource> ();
			Add<Mainmenu> (menu);
		} else {
			Race ();
		}
	}

	static void Race ()
	{
		// Prefabs are made as level objects and then pulled out of Engine.objects, so they get no
		// messages and aren't listed until Instantiate copies them back in.
		GameObject fire = Engine.Prefab (Make ("fire", 0, 0, 0));
		GameObject bullet = Solid (Make ("bullet", 0, 0, 0));
		Add<buletscript> (bullet).Fire = fire;
		Engine.Prefab (bullet);
		GameObject car = Vehicle ("car", "Respawn"), bus = Vehicle ("bus", "bus");

		// Starts at x 1136, the middle of the three lanes built below at 1130, 1136 and 1142.
		GameObject player = Solid (Make ("Player", 1136, 0, 0, "Player"));
		player.AddComponent<Rigidbody> ();
		player.AddComponent<AudioSource> ();
		Add<Mybike> (player).backwheel = Make ("backwheel", 0, 0, -1, parent: player);
		// As a child at z 200, the spawner's position stays 200 ahead of the player as it moves.
		traffic_Instantiate traffic = Add<traffic_Instantiate> (Make ("Traffic_Inc", 0, 0, 200, parent: player));
		Transform[] muzzles = new Transform[3];
		for (int i = 0; i < 3; i++)
			muzzles [i] = Make ("bullet_pos" + (i + 1), 0, 0, 3, parent: player).transform;
		Add<DestroyCollider> (Solid (Make ("destroyer", 0, 0, -50, parent: player)));

		traffic.cars = new [] { car, bus };
		traffic.paths = new Transform[3];
		for (int i = 0; i < 3; i++)
			traffic.paths [i] = Add<pathscript> (Make ("lane" + (i + 1), 1130 + 6 * i, 0, 200)).transform;
		Add<smoothcamrea> (Make ("Main Camera", 1136, 5, -10, "MainCamera"));
		GameGUI gui = Add<GameGUI> (Make ("GameGUI", 0, 0, 0));
		gui.bullet = bullet;
		gui.bullet_pos1 = muzzles [0];
		gui.bullet_pos2 = muzzles [1];
		gui.bullet_pos3 = muzzles [2];
		Add<Coinscontroller> (Make ("Coinscontroller", 0, 0, 0));
		Add<getcoins> (Solid (Make ("coin_blue", 1136, 0, 100, "coin")));
		Add<getcoins> (Solid (Make ("coin_green", 1130, 0, 300, "coin"))).is_green = true;
		Add<getcoins> (Solid (Make ("coin_red", 1142, 0, 500, "coin"))).is_red = true;
		GameObject start = Make ("start_point", 1136, 0, 0);
		Add<Controler_script> (Solid (Make ("traffic_end", 1136, 0, 1800, "traffic_end"))).strt_point = start.transform;
		Add<Controler_script> (Solid (Make ("end_point", 1136, 0, 2000, "end_point"))).strt_point = start.transform;
		Solid (Make ("side", 1124, 0, 0, "side"));
		Add<temp2> (Solid (Make ("truck", 1142, 0, 400, "bus")));
	}

	/// <summary>The car or bus prefab: a car's trigger turns it left, a bus's right.</summary>
	static GameObject Vehicle (string name, string tag)
	{
		GameObject v = Solid (Make (name, 0, 0, 0, tag));
		Traffic_AI ai = Add<Traffic_AI> (v);
		ai.left_ind = Make ("left_light", 0, 0, 0, parent: v);
		ai.right_ind = Make ("right_light", 0, 0, 0, parent: v);
		if (name == "car")
			Add<left_ind> (Solid (Make ("left_trigger", 0, 0, 0, parent: v))).car = v;
		else
			Add<right_ind> (Solid (Make ("right_trigger", 0, 0, 0, parent: v))).car = v;
		return Engine.Prefab (v);
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects; the parent is set before the
	/// position, so x, y and z are an offset from it.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z, string tag = "Untagged", GameObject parent = null)
	{
		GameObject o = new GameObject (name) { tag = tag };
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	static GameObject Solid (GameObject o)
	{
		o.AddComponent<Collider> ();
		return o;
	}

	/// <summary>Adds the script with the shared skin, and a blank placeholder named after each
	/// texture and audio clip field.</summary>
	static T Add<T> (GameObject o) where T : MonoBehaviour, new()
	{
		T script = o.AddComponent<T> ();
		// Only public fields are seen; each placeholder is named after its field, so a texture
		// draw or a sound line shows the field's name.
		foreach (FieldInfo f in typeof (T).GetFields ())
			if (f.FieldType == typeof (GUISkin)) {
				f.SetValue (script, skin);
			} else if (f.FieldType == typeof (AudioClip) || typeof (Texture).IsAssignableFrom (f.FieldType)) {
				UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance (f.FieldType);
				blank.name = f.Name;
				f.SetValue (script, blank);
			}
		return script;
	}
}
