// The host's part of the level: it builds the level's scene from the game's own classes, runs
// the engine stand-in's frame loop and feeds it a player's input from standard input.
//
//   dotnet run --project example -- [LEVEL] [BIKE]      LEVEL 3 to 6, BIKE Bike1 to Bike4
//
// Each input line is "SECONDS [TOKEN...]": frames of 0.02 s for that long, then a print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each frame covers this many unscaled seconds, so an input line of 0.5 runs 25 frames and one
	/// of 64.5 runs 3225.
	/// </summary>
	const float FrameSeconds = 0.02f;

	// What the player holds and what the physics reports, kept from line to line.
	static Vector2? touch;
	/// <summary>
	/// Unlike steer, tilt and touch, which each line sets afresh, these keep the last value given
	/// by a speed=, rpm= or slip= token and are written into the bike on every frame until a later
	/// line changes them.
	/// </summary>
	static float speed, rpm, slip;
	/// <summary>
	/// How many entries of the bike's AudioSource.started list have already been printed, so each
	/// print lists only sounds started since the last one; Load zeroes it because a new scene's
	/// bikes start with empty lists.
	/// </summary>
	static int soundsPrinted;
	// What OnGUI drew in the line's frames, for what the last frame no longer draws there.
	static List<GUIDrawn> drawnInLine = new List<GUIDrawn>();
	// Set when the game asks for the main menu, which is not part of this code.
	public static bool mainMenu;

	public static void Main(string[] args)
	{
		// int.Parse of the level and the number formats in Print then use a dot as the decimal
		// separator whatever the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// What the menus would have set.
		GameControl.PlayerBike = args.Length > 1 ? args[1] : "Bike1";
		PlayerPrefs.SetString("SoundEffect", "True");
		Load(args.Length > 0 ? int.Parse(args[0]) : 3);

		string line;
		// Stops at the end of input or once a frame asks for the main menu; blank lines run no
		// frames.
		while(!mainMenu && (line = Console.ReadLine()) != null)
			if(line.Trim() != "")
				Console.Write(Step(line));
	}

	// Builds the level's scene as the engine would load it.
	public static void Load(int level)
	{
		// Clears the objects, the coroutines and any pending level request; PlayerPrefs,
		// Time.timeScale and the game's statics are left as they are.
		Engine.LoadScene(level);
		// Forgetting the old touch means the first frame after a reload sends no Ended touch,
		// which a GUI.Button would count as a tap.
		touch = null;
		speed = rpm = slip = 0;
		soundsPrinted = 0;
		mainMenu = false;

		// The scenery comes before the bikes because AddComponent runs Awake at once on an active
		// object, so anything a bike's Awake finds by name must already be in Engine.objects.
		new GameObject("Brake").AddComponent<GUITexture>();
		new GameObject("NosBoost");
		new GameObject("light_glows");
		new GameObject("BurnParticle");
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 10, -30);
		camera.AddComponent<SmoothFollow>();
		// Both wolves share one name, and every bike gets this same array.
		GameObject[] wolves = { new GameObject("Wolf"), new GameObject("Wolf") };
		foreach(GameObject wolf in wolves)
			wolf.AddComponent<Animation>();
		GameObject skidmark = new GameObject("Skidmark");
		new GameObject("Finish").AddComponent<Collider>();

		foreach(string name in new[] { "Bike1", "Bike2", "Bike3", "Bike4" })
		{
			GameObject bike = new GameObject(name);
			bike.AddComponent<Rigidbody>();
			bike.AddComponent<Animation>();
			bike.AddComponent<AudioSource>();
			Renderer renderer = bike.AddComponent<Renderer>();
			renderer.materials = new[] { new Material(), new Material() };
			// PlayerCar_Script goes first: a bike that its Awake deactivates runs nothing else.
			PlayerCar_Script car = bike.AddComponent<PlayerCar_Script>();
			car.Front = WheelCollider("FrontCollider", 1);
			car.Back = WheelCollider("BackCollider", -1);
			car.GearRatio = new[] { 4.3f, 2.7f, 1.9f, 1.4f, 1.1f };
			car.mainRenderer = renderer;
			car.Wolf1 = wolves;
			bike.AddComponent<GameGUI>();
			// Only bikes still active after Awake get wheel objects, so
			// GameObject.Find("FrontWheel") and Find("BackWheel") each see a single wheel.
			if(!bike.activeSelf)
				continue;
			foreach(WheelCollider collider in new[] { car.Front, car.Back })
			{
				WheelAlignment_Script wheel = new GameObject(collider.gameObject.name.Replace("Collider", "Wheel"))
					.AddComponent<WheelAlignment_Script>();
				wheel.CorrespondingCollider = collider;
				wheel.SlipPrefab = skidmark;
			}
		}
	}

	/// <summary>
	/// The collider sits 0.7 up, at z 1 for the front and −1 for the back; its ground ray reaches
	/// radius + suspensionDistance = 0.8, so it finds the flat ground 0.7 below.
	/// </summary>
	static WheelCollider WheelCollider(string name, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(0, 0.7f, z);
		WheelCollider collider = o.AddComponent<WheelCollider>();
		collider.radius = 0.5f;
		collider.suspensionDistance = 0.3f;
		return collider;
	}

	/// <summary>
	/// A malformed number throws a FormatException that ends the run.
	/// </summary>
	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Plays one input line and returns the print.
	public static string Step(string line)
	{
		// The first part is the line's length in seconds; the rest are bare names or name=value
		// tokens.
		string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		List<KeyCode> keys = new List<KeyCode>();
		float steer = 0, tilt = 0;
		Vector2? held = null;
		string hit = null;
		bool finish = false;
		foreach(string token in parts.Skip(1))
		{
			string[] kv = token.Split('=');
			string value = kv.Length > 1 ? kv[1] : null;
			switch(kv[0])
			{
				case "X": case "Z": case "Escape": keys.Add(Enum.Parse<KeyCode>(kv[0])); break;
				case "steer": steer = F(value); break;
				case "tilt": tilt = F(value); break;
				case "touch": string[] xy = value.Split(','); held = new Vector2(F(xy[0]), F(xy[1])); break;
				case "speed": speed = F(value); break;
				case "rpm": rpm = F(value); break;
				case "slip": slip = F(value); break;
				case "hit": hit = value; break;
				case "finish": finish = true; break;
				default: throw new ArgumentException("unknown token: " + token);
			}
		}

		drawnInLine.Clear();
		// The time is rounded to whole frames with a minimum of one, so 0 still runs a frame and
		// 0.5 runs 25.
		int frames = Math.Max(1, (int)Math.Round(F(parts[0]) / FrameSeconds));
		for(int f = 0; f < frames && !mainMenu; f++)
		{
			List<Touch> touches = new List<Touch>();
			// A tap is a touch that ends: on a line's first frame, a touch held by the previous
			// line and not repeated at the same place is sent as Ended, so "0.1 touch=X,Y" fires a
			// button on the first frame of the next line.
			if(f == 0 && touch != null && !touch.Equals(held))
				touches.Add(new Touch { phase = TouchPhase.Ended, position = touch.Value });
			if(held != null)
				touches.Add(new Touch { phase = TouchPhase.Stationary, position = held.Value });
			touch = held;
			Input.touches = touches.ToArray();
			Input.held = keys;
			// Keys count as pressed only on the first frame, so GetKeyDown fires once per line
			// while GetKey sees them on every frame.
			Input.pressed = f == 0 ? keys : new List<KeyCode>();
			Input.axes["Horizontal"] = steer;
			Input.acceleration = new Vector3(tilt, 0, 0);

			// Found again on every frame because a level request below can reload the scene
			// partway through the line.
			GameObject bike = GameObject.Find(GameControl.PlayerBike);
			PlayerCar_Script car = bike.GetComponent<PlayerCar_Script>();
			// In place of physics, the bike moves at the given speed along its own forward axis,
			// and both wheels report the same rpm and slip.
			bike.rigidbody.velocity = bike.transform.forward * speed;
			car.Front.rpm = car.Back.rpm = rpm;
			car.Front.sidewaysSlip = car.Back.sidewaysSlip = slip;
			// Collisions and the finish trigger come once, on the first frame; the hit object is
			// new and takes the token's value as both its name and its tag.
			if(f == 0 && hit != null)
				bike.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(hit) { tag = hit } });
			if(f == 0 && finish)
				bike.SendMessage("OnTriggerEnter", GameObject.Find("Finish").GetComponent<Collider>());

			Engine.Frame(FrameSeconds);
			// Engine.Frame clears GUI.drawn at its start, so this keeps every frame's drawing for
			// the "drawn earlier" line of the print.
			drawnInLine.AddRange(GUI.drawn);

			// An int request reloads that level at once, and the line's remaining frames run in
			// the new scene; a string request is taken as the main menu and ends the loop.
			if(Application.levelToLoad is int)
				Load((int)Application.levelToLoad);
			else if(Application.levelToLoad != null)
				mainMenu = true;
		}
		return Print();
	}

	static string Print()
	{
		if(mainMenu)
			return "the main menu was asked for\n";
		GameObject bike = GameObject.Find(GameControl.PlayerBike);
		PlayerCar_Script car = bike.GetComponent<PlayerCar_Script>();
		List<string> started = bike.audio.started;
		// New sound names are grouped in order of first appearance, and repeats anywhere in the
		// list are counted, so Crash, Go, Crash prints as "Crash x2, Go".
		string sounds = string.Join(", ", started.Skip(soundsPrinted).GroupBy(n => n)
			.Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
		soundsPrinted = started.Count;
		Vector3 cam = GameObject.Find("Main Camera").transform.position;

		StringBuilder s = new StringBuilder();
		s.AppendLine($"time {Time.timeSinceLevelLoad:0.00}  timeScale {Time.timeScale}  Race {PlayerCar_Script.Race}  gameOver {GameGUI.gameOver}  gameWin {GameGUI.gameWin}");
		s.AppendLine($"{bike.name}: speed {PlayerCar_Script.currentSpeed:0.#}  gear {car.CurrentGear}  motorTorque {car.Front.motorTorque:0.##}  brakeTorque {car.Front.brakeTorque}  steerAngle {car.Front.steerAngle:0.##}  pitch {bike.audio.pitch:0.##}  animation {bike.animation.playing}  sounds [{sounds}]");
		s.AppendLine($"CarTempurature {GameGUI.CarTempurature:0.#}  demageCount {GameGUI.demageCount}  tempIcon {GameGUI.tempIcon}  audio paused {AudioListener.pause}  interstitials {AdsManager.interstitials}  module {AppTrackerAndroid.module}");
		s.AppendLine($"camera ({cam.x:0.##}, {cam.y:0.##}, {cam.z:0.##})  skid marks {Engine.objects.Count(o => o.name == "Skidmark(Clone)")}");
		foreach(GUIDrawn d in GUI.drawn)
		{
			Rect r = d.rect;
			s.Append($"  {Name(d)} at {r.x:0},{r.y:0} size {r.width:0}x{r.height:0}");
			if(d.angle != 0)
				s.Append($" rotated {d.angle:0.#}");
			if(d.kind == "Button")
				s.Append($"  touch={r.x + r.width / 2:0},{Screen.height - r.y - r.height / 2:0}");
			s.AppendLine();
		}
		// Lists what was drawn during the line at places the last frame no longer uses; matching
		// is by rectangle only, so something replaced at the same rectangle is not listed.
		string earlier = string.Join(", ", drawnInLine.Where(d => !GUI.drawn.Any(l => l.rect.Equals(d.rect)))
			.Select(Name).Distinct());
		if(earlier != "")
			s.AppendLine("  drawn earlier in the line: " + earlier);
		return s.ToString();
	}

	static string Name(GUIDrawn d)
	{
		return d.kind + " \"" + d.what + "\"" + (d.background != null ? " [" + d.background + "]" : "");
	}
}
