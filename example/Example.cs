// The host: plays the engine's part for the game's scripts. It lays out the scenes in build order
// (as the editor would), loads scene 0, then reads the player's commands, one a line, on standard
// input: load, wait, key, click, touch, show, get (README.md). An optional argument names the
// PlayerPrefs file.
using System;
using System.Globalization;
using System.Linq;
using AirpushSDK;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	public static void Main (string[] args)
	{
		// PlayerPrefs reads its file once, on first use, and data_utility reads it while start
		// builds scene 0, so the path has to be set before start is called.
		if (args.Length > 0)
			PlayerPrefs.path = args [0];
		start ();
		string line;
		// One command per line until standard input ends. A command that throws, such as a click
		// on an object that is not active, prints "? ", the line and the message, and the loop
		// goes on.
		while ((line = Console.ReadLine ()) != null) {
			try {
				// Dropping empty entries keeps doubled spaces from making empty words; a blank
				// line gives no words, which command ignores.
				command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				Console.WriteLine ("? " + line + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// Scene indices follow the order of adding: menu 0, Store 1, AdScene 2, Level1 to Level6 at 3
	/// to 8, Level7 at 9. LoadLevel only marks scene 0 as pending, and the frame that follows
	/// builds it and runs its Start methods.
	/// </summary>
	public static void start ()
	{
		Engine.scenes.Add (("menu", menu));
		Engine.scenes.Add (("Store", store));
		Engine.scenes.Add (("AdScene", ad_scene));
		for (int i = 1; i <= 6; i++) {
			// A for loop has one variable for all its passes, so each lambda captures this
			// per-pass copy instead; only Level6's lambda gets true.
			bool last = i == 6;
			Engine.scenes.Add (("Level" + i, () => level (last)));
		}
		Engine.scenes.Add (("Level7", () => make ("more_levels").AddComponent<more_levels> ()));
		Application.LoadLevel (0);
		Engine.frame ();
	}

	public static void command (string[] w)
	{
		if (w.Length == 0)
			return;
		switch (w [0]) {
		case "load":
			Application.LoadLevel (w [1]);
			Engine.frame ();
			break;
		case "wait":
			// Seconds become a rounded count of 0.02 s frames: wait 0.1 runs 5 frames and wait 1
			// runs 50, while anything under 0.01 s runs none.
			for (int i = (int) Math.Round (double.Parse (w [1], CultureInfo.InvariantCulture) / 0.02); i > 0; i--)
				Engine.frame ();
			break;
		case "key":
			// Engine.frame clears the keys at its end, so the key reads as pressed during exactly
			// this one frame.
			Engine.keys.Add (Enum.Parse<KeyCode> (w [1]));
			Engine.frame ();
			break;
		case "click":
			// The call goes to the first script on the active object w[1] that has a public method
			// named w[2].
			var script = GameObject.Find (w [1]).GetComponents<MonoBehaviour> ().First (s => s.GetType ().GetMethod (w [2]) != null);
			var method = script.GetType ().GetMethod (w [2]);
			// Every parameter is converted from the same word w[3]: "select_vehicle 1" passes the
			// int 1 and "boost_enable true" the bool true, while a method without parameters never
			// reads w[3].
			var args = method.GetParameters ().Select (p => Convert.ChangeType (w [3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
			// No frame runs after a click, so an effect that Update or a coroutine must finish
			// shows only after a later wait.
			var result = Engine.send (script, w [2], args);
			if (method.ReturnType != typeof (void))
				Console.WriteLine (result);
			break;
		case "touch":
			// The car is the first active object tagged Player; both messages go to every script
			// on the target, and Engine.send skips a script that lacks the method.
			var car = GameObject.FindGameObjectWithTag ("Player");
			var target = GameObject.Find (w [1]);
			target.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
			target.SendMessage ("OnCollisionStay", new Collision { gameObject = car });
			break;
		case "show":
			// Lists every object, inactive ones too, in creation order, e.g. "Car2 off (0.00,
			// 1.00, 0.00)"; the text and image checks use Object's bool conversion, so a missing
			// component adds nothing.
			foreach (var o in Engine.objects) {
				string line = o.name + (o.activeInHierarchy ? " on " : " off ") + o.transform.position;
				var text = o.GetComponent<Text> ();
				var image = o.GetComponent<Image> ();
				if (text)
					line += " text \"" + text.text + "\"";
				if (image)
					line += " sprite " + image.sprite + FormattableString.Invariant ($" fill {image.fillAmount:F2}");
				Console.WriteLine (line);
			}
			break;
		case "get":
			// Unlike click, this searches objects whether active or not and takes the first
			// component with a public field named w[2], static fields included; "name" matches on
			// the Transform, which carries the object's name.
			var field = Engine.objects.First (o => o.name == w [1]).GetComponents<Component> ()
				.Select (c => (c, f: c.GetType ().GetField (w [2]))).First (p => p.f != null);
			Console.WriteLine (w [1] + " " + w [2] + " " + field.f.GetValue (field.c));
			break;
		default:
			Console.WriteLine ("? unknown command: " + w [0]);
			break;
		}
	}

	static GameObject make (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject (name) { tag = tag };
		if (parent)
			o.transform.parent = parent.transform;
		o.SetActive (active);
		return o;
	}

	// data_utility and PlaySound, in every scene but the ad scene and Level7.
	static void common ()
	{
		make ("data_utility").AddComponent<data_utility> ();
		var sound = make ("PlaySound");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<PlaySound> ();
	}

	static void menu ()
	{
		var screen = make ("Level_Screen").AddComponent<Level_Screen> ();
		// Level1 to Level7 start inactive and Lock1 to Lock6 active; index i - 1 holds the object
		// for level i.
		screen._levels = Enumerable.Range (1, 7).Select (i => make ("Level" + i, active: false)).ToArray ();
		screen.locked_level = Enumerable.Range (1, 6).Select (i => make ("Lock" + i)).ToArray ();
		screen.loadingPanel = make ("loadingPanel", active: false);
		screen.more_levels_text = make ("more_levels_text", active: false);
		make ("AudioSetting").AddComponent<AudioSetting> ();
		var ad = make ("DemoAdCall");
		ad.AddComponent<DemoAdCall> ().m_adManager = ad.AddComponent<CallAdManager> ();
		common ();
	}

	static void store ()
	{
		make ("Store_Manager").AddComponent<Store_Manager> ();
		common ();
	}

	static void ad_scene ()
	{
		var o = make ("DemoAdShow");
		var ad = o.AddComponent<DemoAdShow> ();
		ad.m_AdListener = o.AddComponent<AdListenerManager> ();
		ad.m_adManager = o.AddComponent<CallAdManager> ();
	}

	static void level (bool last)
	{
		var game = make ("Game_Manager").AddComponent<Game_Manager> ();
		game.isLastLevel = last;
		game.gamePlayDialogue = make ("gameplay_dialogue");
		game.pauseDialogue = make ("pause_dialogue");
		game.completeDialogue = make ("complete_dialogue");
		game.failedDialogue = make ("failed_dialogue");
		// The respawn dialogue starts inactive, so the children made under it are inactive in the
		// hierarchy and their scripts wake only when it is shown.
		game.respawnDialogue = make ("respawn_dialogue", active: false);
		var fade = make ("fade_out", game.respawnDialogue);
		fade.AddComponent<Image> ();
		fade.AddComponent<fade_out> ();
		game.loading_text = make ("loading_text", game.respawnDialogue).AddComponent<Text> ();
		game.watchVideo_Button = make ("watch_video", game.respawnDialogue);
		game.respawn_Button = make ("respawn", game.respawnDialogue);
		game.loading_panel = make ("loading_panel", active: false);
		game.control_switch_Button = make ("control_switch").AddComponent<Image> ();
		game.control_switch_sprites = new [] { new Sprite { name = "buttons" }, new Sprite { name = "tilt" }, new Sprite { name = "wheel" } };
		game.button_bg_image = make ("button_bg");
		var start = make ("StartCheckPoint");
		start.transform.position = new Vector3 (0, 1, 0);
		// Both cars start inactive at the checkpoint's position (0, 1, 0).
		game.all_vehicles = new [] { car ("Car1", start), car ("Car2", start) };
		make ("Timer").AddComponent<Timer> ().minutes = 1;
		make ("timer_text").AddComponent<Text> ();
		make ("MainCamera", tag: "MainCamera").AddComponent<AudioSource> ();
		make ("environment_activator").AddComponent<environment_activator> ().upcoming_objects = make ("upcoming_objects", active: false);
		var props = make ("reset_rigid_positions").AddComponent<reset_rigid_positions> ();
		var prop = make ("rigid_prop", props.gameObject);
		var rest = prop.AddComponent<rigid_fall> ();
		rest.y = 2;
		prop.transform.localPosition = new Vector3 (0, 2, 0);
		prop.AddComponent<Rigidbody> ().useGravity = false;
		props.fall_objs = new [] { prop };
		var spin = make ("rotate").AddComponent<rotate_> ();
		spin.y = 90;
		var bob = make ("move").AddComponent<rotate_> ();
		bob.obj_status = rotate_.status.move;
		bob.center_val = 1;
		bob.ping_pong_val = 0.5f;
		var glide = make ("move_once").AddComponent<rotate_> ();
		glide.obj_status = rotate_.status.move_once;
		glide.y = 3;
		glide.speed = 2;
		make ("finish_line").AddComponent<finish_line> ();
		common ();
	}

	static GameObject car (string name, GameObject start)
	{
		var car = make (name, active: false, tag: "Player");
		car.transform.position = start.transform.position;
		car.AddComponent<RCCCarControllerV2> ();
		car.AddComponent<RCCCarCameraConfig> ().cameras = new [] { make (name + "_camera1", car), make (name + "_camera2", car, false) };
		car.AddComponent<Rigidbody> ();
		car.AddComponent<Collider> ();
		car.AddComponent<Animator> ();
		car.AddComponent<boost_effect> ().boost_particles = make (name + "_boost", car, false);
		return car;
	}
}
