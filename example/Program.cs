// The example does the engine's part: it builds the two scenes out of the game's classes, runs frames of 0.1 s
// and takes the commands of shared/jobs.md, printing the status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Seconds of one Engine.Step; walk moves the player 4 * Frame = 0.4 units per frame, which is
	/// 4 units a second.
	/// </summary>
	const float Frame = 0.1f;
	// The buttons of the loaded scene: the object or panel that must be shown, and what a click calls.
	static Dictionary<string, (GameObject shown, UnityAction click)> buttons;

	/// <summary>
	/// Builds the menu scene first, then answers each input line with its status line until input
	/// ends.
	/// </summary>
	static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Run(line));
		}
	}

	public static void Start()
	{
		// Invariant culture makes float.Parse and the 0.# formats use a dot, so a command like
		// "wait 0.5" reads the same on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Engine.Load calls builders[scene] with the scene's build index: 0 is the menu and 1 is
		// the level.
		Engine.builders[0] = Menu;
		Engine.builders[1] = Level;
		// LoadScene only records index 0; the direct Engine.Load builds the menu now rather than
		// at a frame's end, and destroys the objects of any earlier Start.
		SceneManager.LoadScene(0);
		Engine.Load();
	}

	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "walk")
		{
			// Outside the level no Player exists and Find gives null, so the loop never runs and
			// no frame passes.
			GameObject player = Find("Player");
			Vector3 to = new Vector3(float.Parse(words[1]), 0, float.Parse(words[2]));
			bool there = false;
			while (!there && player != null)
			{
				// MoveTo returns the distance left, so the loop ends on the frame of arrival. A
				// Step follows each move, so triggers fire on the way. If a Step loads a scene,
				// the destroyed player compares equal to null and the walk stops. Example: walk 6
				// 0 from the origin takes 15 frames of 0.4.
				there = player.transform.MoveTo(to, 4 * Frame) == 0;
				Engine.Step(Frame);
			}
		}
		else if (words[0] == "wait")
		{
			// wait 1.8 runs 1.8 / 0.1 rounded, which is 18 frames.
			for (int i = 0; i < Math.Round(float.Parse(words[1]) / Frame); i++)
			{
				Engine.Step(Frame);
			}
		}
		else if (words[0] == "tap" && !(buttons.TryGetValue(words[1], out var button) && button.shown.activeSelf))
		{
			// An unknown button, or one whose shown object is inactive, only prints this line:
			// there is no click and no frame.
			Console.WriteLine(words[1] + " is not shown");
		}
		else
		{
			if (words[0] == "tap")
			{
				// The click runs before the frame, so its effects, such as the scene load that
				// Play queues, settle in the Step below.
				buttons[words[1]].click();
			}
			else
			{
				// Any other command names a key in its second word, as in "key UpArrow"; Step
				// clears Input.down at its end, so the press lasts this one frame.
				Input.down.Add(Enum.Parse<KeyCode>(words[1]));
			}
			Engine.Step(Frame);
		}
		return Status();
	}

	/// <summary>
	/// The first object of that name, or null when there is none.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	static string On(bool on) => on ? "on" : "off";

	static string Status()
	{
		// Objects with a Collider (zones, player, enemy, crate) are left out, so shown lists the
		// active panels, texts, buttons and lights.
		string status = $"scene={Engine.scene} timeScale={Time.timeScale} shown="
			+ string.Join(",", Engine.objects.Where(o => o.activeSelf && o.GetComponent<Collider>() == null).Select(o => o.name));
		if (Engine.scene == 0)
		{
			status += " gui=" + GUI.drawn;
		}
		else
		{
			GameObject enemy = Find("Enemy");
			Vector3 at = enemy.transform.position, v = enemy.GetComponent<Rigidbody>().velocity;
			status += $" day={Find("DayText").GetComponent<Text>().text} batteries={Find("GameManager").GetComponent<FPH_BatteryManager>().batteries}"
				+ $" door={(Find("Door").GetComponent<Animation>().enabled ? "open" : "shut")} enemy={at.x:0.#},{at.z:0.#}"
				+ $" anim={enemy.GetComponent<Animator>().state} speed={enemy.GetComponent<NavMeshAgent>().speed}"
				+ $" chase={On(enemy.GetComponent<Navdestination>().enabled)} patrol={On(enemy.GetComponent<navMove>().enabled)} velocity={v.x:0.#},{v.y:0.#},{v.z:0.#}";
		}
		// An unset pref reads as 0.
		return status + $" prefs=lose:{PlayerPrefs.GetInt("lose")},notsave:{PlayerPrefs.GetInt("notsave")},LoadPanel:{PlayerPrefs.GetInt("LoadPanel")}";
	}

	/// <summary>
	/// A bare object with no collider, so it appears in shown whenever it is active; the GameObject
	/// constructor registers it in Engine.objects.
	/// </summary>
	static GameObject Make(string name, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	// An object at (x, 0, z) with a collider: a trigger zone of radius 1 unless told otherwise.
	static GameObject Put(string name, float x, float z, string tag = "", float radius = 1, bool trigger = true)
	{
		GameObject o = Make(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, 0, z);
		Collider collider = o.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// Wraps Put in a trigger zone whose EventCollisionTrigger invokes call; the component is
	/// returned so more listeners can be added.
	/// </summary>
	static EventCollisionTrigger Event(string name, float x, float z, UnityAction call)
	{
		EventCollisionTrigger trigger = Put(name, x, z).AddComponent<EventCollisionTrigger>();
		trigger.myEvent = new UnityEvent();
		trigger.myEvent.AddListener(call);
		return trigger;
	}

	static void Menu()
	{
		// The consent panel starts shown and the main menu hidden; PanelScript gets both and
		// decides at Start which one stays.
		GameObject consent = Make("ConsentPanel"), menu = Make("MainMenu", false);
		PanelScript panel = Make("Panel").AddComponent<PanelScript>();
		panel.mainscript = menu;
		panel.startPanel = consent;
		// A solid camera of radius 0.5 at the origin, whose splineMove heads for z=10 and then
		// z=20 at 5 units a second.
		GameObject camera = Put("Camera", 0, 0, "", 0.5f, false);
		splineMove move = camera.AddComponent<splineMove>();
		move.waypoints = new[] { new Vector3(0, 0, 10), new Vector3(0, 0, 20) };
		move.speed = 5;
		CameraInputDemo demo = camera.AddComponent<CameraInputDemo>();
		// The camera's 0.5 plus the zone's 1 gives contact once the camera passes z=8.5; the info
		// text shows, and Pause(0) stops the rail with no timed resume.
		Event("InfoPoint", 0, 10, () => demo.ShowInformation("First waypoint")).myEvent.AddListener(() => move.Pause(0));
		// These buttons replace those of any earlier scene; Play only queues scene 1, which loads
		// at the end of the frame.
		buttons = new()
		{
			["Yes"] = (consent, panel.Yes), ["No"] = (consent, panel.NO), ["Play"] = (menu, () => SceneManager.LoadScene(1)),
		};
	}

	static void Level()
	{
		// Layout on the x axis: key zone at 6, escape zone at 12, win zone at 16 and batteries
		// from -4 to -16. The enemy patrols z=12 from x=-12 to 12.
		GameObject player = Put("Player", 0, 0, "Player", 0.5f, false);
		GameObject keyZone = Put("KeyZone", 6, 0, "OpenKey"), escape = Put("EscapeZone", 12, 0, "Escape");
		// Engine skips the colliders of inactive objects, so the escape zone cannot fire until
		// something activates it.
		escape.SetActive(false);
		Put("WinZone", 16, 0, "Win");
		GameObject vase = Put("Vase", 0, -8, "SoundObject");
		vase.AddComponent<Animator>().enabled = false;
		vase.AddComponent<AudioSource>().enabled = false;
		GameObject enemy = Put("Enemy", -12, 12, "", 0.5f);
		Animator anim = enemy.AddComponent<Animator>();
		enemy.AddComponent<NavMeshAgent>().speed = 2;
		enemy.AddComponent<navMove>().waypoints = new[] { new Vector3(-12, 0, 12), new Vector3(12, 0, 12) };
		enemy.AddComponent<Rigidbody>();
		GranyRay ray = enemy.AddComponent<GranyRay>();
		ray.Range = 10;
		ray.Anim = anim;
		ray.Granny = enemy;
		Event("Alarm", -8, -8, ray.Attack);
		EventCollisionTrigger mine = null;
		// mine is assigned before the lambda can run, since triggers fire only inside a later
		// Step.
		mine = Event("Mine", -8, 8, () => mine.ApplyForce(500));
		// A solid crate with a Rigidbody, 2 units from the mine.
		Put("Crate", -10, 8, "", 0.5f, false).AddComponent<Rigidbody>();
		GameObject day = Make("DayText"), key = Make("Key"), door = Make("Door"), manager = Make("GameManager");
		door.AddComponent<Animation>().enabled = false;
		GameObject keybtn = Make("Keybtn", false), doorbtn = Make("Doorbtn", false), pause = Make("Pause");
		GameObject pauseScreen = Make("PauseScreen", false), lose = Make("LoseScreen", false), blood = Make("Blood", false), death = Make("Death", false);

		AttackTrigger trap = Put("Trap", 6, -8).AddComponent<AttackTrigger>();
		trap.Lose = lose;
		trap.blood = blood;
		trap.Death = death;
		Navdestination chase = enemy.AddComponent<Navdestination>();
		// The chase starts off, so the enemy patrols through navMove until something turns the
		// chase on.
		chase.enabled = false;
		chase.Anim = anim;
		chase.Destination = player.transform;
		chase.blood = blood;
		chase.lose = lose;
		chase.Death = death;
		SoundTrrigger sound = player.AddComponent<SoundTrrigger>();
		sound.Anim = anim;
		sound.Granny = enemy;
		sound.Keybtn = keybtn;
		sound.Doorbtn = doorbtn;
		GamePlay game = manager.AddComponent<GamePlay>();
		manager.AddComponent<FPH_BatteryManager>();
		game.dayl = day.AddComponent<Text>();
		game.dayttext = day;
		game.Key = key;
		game.Keybtn = keybtn;
		game.keytrigger = keyZone;
		game.EscapeDoorTrigger = escape;
		game.Door = door;
		game.DoorTrigger = escape;
		game.Doorbtn = doorbtn;
		game.Lights = new[] { Make("Light0"), Make("Light1") };
		game.Pause_Screen = pauseScreen;
		buttons = new()
		{
			["Keybtn"] = (keybtn, game.GetKey), ["Doorbtn"] = (doorbtn, game.Last_Door), ["Pause"] = (pause, game.Pause),
			["Resume"] = (pauseScreen, game.Resume), ["Home"] = (lose, () => game.Homebn(0)), ["Restart"] = (lose, () => game.Restart(1)),
		};
		// The four batteries, wired by their numbered names as the scene's file names them.
		for (int i = 1; i <= 4; i++)
		{
			// Battery i sits at x = -4i with the tag Battery i; Battery3, for example, is at (-12,
			// 0). Its button starts hidden.
			GameObject battery = Put("Battery" + i, -4 * i, 0, "Battery" + i), button = Make("Batterybtn" + i, false);
			// Reflection needs public fields Battery1 to Battery4 and Batterybtn1 to Batterybtn4
			// on GamePlay, Batterybtn fields on SoundTrrigger, and methods GetBattery1 to
			// GetBattery4; a missing name throws while the level is built.
			typeof(GamePlay).GetField("Battery" + i).SetValue(game, battery);
			typeof(GamePlay).GetField(button.name).SetValue(game, button);
			typeof(SoundTrrigger).GetField(button.name).SetValue(sound, button);
			buttons[button.name] = (button, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), game, "GetBattery" + i));
		}
	}
}
