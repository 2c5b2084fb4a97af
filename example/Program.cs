/*
 * Runs the game from a text script: Main reads the option pairs, builds a scene through Scenes and
 * Load, then hands each command line to Run and prints the state with Print. Run moves the engine
 * only in whole frames of Step, through Press, Drive, a count of frames or a held key. Exceptions
 * thrown inside a script's method are logged in Engine.errors and printed with "!", and the run
 * goes on. Other failures of a command, such as a bad number or an unknown word, print with "?"
 * and the line is skipped. A scene request made during a command rebuilds the scene before the
 * next print.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity: loads the game scene (or, with "cloud BOOK", the cloud screen), runs
/// the engine loop in frames of 0.1 s, takes the player's commands from standard input, one a line,
/// and prints the screen after each. "seed N" seeds Random, so that a piped play repeats.
/// </summary>
public static class Program
{
	/// <summary>
	/// Each Engine.Frame advances this much game time, times Time.timeScale, so "wait 2" runs
	/// Math.Round(2 / 0.1) = 20 frames.
	/// </summary>
	public const float Step = 0.1f;
	static string cloudBook;

	public static void Main(string[] args)
	{
		// PlayerPrefs reads this variable in its static initializer, so it is set here before any
		// scene or script can use PlayerPrefs. When unset, the file sits next to the program's
		// binaries.
		if (Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") == null)
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
		// Options come as name/value pairs. A lone trailing word is ignored, unknown names are
		// skipped and a repeated name keeps the last value: "seed 7 cloud B" sets both.
		for (int a = 0; a + 1 < args.Length; a += 2)
		{
			if (args[a] == "cloud") cloudBook = args[a + 1];
			// A seed that is not an integer throws before any scene is built, and nothing catches
			// it here.
			if (args[a] == "seed") UnityEngine.Random.InitState(int.Parse(args[a + 1]));
		}
		// The first print shows the scene after its first frame, so every Start has run once.
		Load();
		Print();
		string line;
		// Input ends at end of stream or at a "quit" line; spaces around the word are allowed.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A blank line is neither echoed nor followed by a print.
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			try { Run(w); }
			catch (Exception e) when (!(e is TargetInvocationException)) { Console.WriteLine("? " + e.Message); }
			// Scene 0 ends only a game run; in cloud mode any request just rebuilds the cloud
			// screen.
			if (Engine.requestedScene == 0 && cloudBook == null)
			{
				Console.WriteLine("The main menu (scene 0) is asked for: it is not part of this code, and the run ends.");
				break;
			}
			// Whatever index was asked for, the current scene is rebuilt from scratch, which also
			// clears the request.
			if (Engine.requestedScene >= 0) Load();
			Print();
		}
		// Unity writes PlayerPrefs out on a normal exit.
		PlayerPrefs.Save();
	}

	static void Load()
	{
		if (cloudBook != null) Scenes.Cloud(cloudBook);
		else Scenes.Game();
		Engine.Frame(Step);
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "press":
				// The optional third word is the method's single argument.
				Press(w[1], w.Length > 2 ? w[2] : null);
				// One frame after the call lets Update react before the print.
				Engine.Frame(Step);
				break;
			case "drive":
				// Speed defaults to 40 km/h.
				Drive(float.Parse(w[1]), float.Parse(w[2]), w.Length > 3 ? float.Parse(w[3]) : 40);
				break;
			case "wait":
				// The bound is rounded, so "wait 1.24" gives 12 frames and "wait 0.04" none. A
				// scene request stops the wait early.
				for (int f = 0; f < Math.Round(float.Parse(w[1]) / Step) && Engine.requestedScene < 0; f++) Engine.Frame(Step);
				break;
			case "key":
				// Engine.PressKey holds the key for one frame only, since Frame clears the held
				// keys at its end. Enum.Parse also accepts a number such as 48.
				Engine.PressKey(Enum.Parse<KeyCode>(w[1]));
				Engine.Frame(Step);
				break;
			default:
				throw new ArgumentException("commands: press NAME.METHOD [ARG], drive X Z [KMH], wait S, key K, quit");
		}
	}

	/// <summary>What a UI button does: a public method of a scene component (by type) or object (by name).</summary>
	public static void Press(string target, string argument)
	{
		// "GControler.BuyTruck" splits into a type or object name and a method name. Without a
		// dot, part[1] is out of range and Main prints the error.
		string[] part = target.Split('.', 2);
		Type type = typeof(GControler).Assembly.GetType(part[0]);
		// For a Component type, the first instance on an active object is used. Otherwise the name
		// is looked up as an active GameObject and GameObject's own methods are searched, so
		// "press tutor.SetActive false" works, but a hidden object can't be switched on this way.
		object receiver = type != null && type.IsSubclassOf(typeof(Component))
			? typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null)
			: GameObject.Find(part[0]);
		if (receiver == null) throw new ArgumentException(part[0] + " is not shown");
		// The method is the first public one with that name and with no parameters, or with one
		// when an argument is given.
		MethodInfo method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == part[1] && m.GetParameters().Length == (argument == null ? 0 : 1))
			?? throw new ArgumentException(target + " is no button");
		// The argument is tried as an int first, then as a bool ("true"/"false"). Anything else
		// throws a FormatException, which Main prints with "?".
		object[] arguments = argument == null ? null : new object[] { int.TryParse(argument, out int i) ? i : bool.Parse(argument) };
		try { method.Invoke(receiver, arguments); }
		catch (TargetInvocationException e)
		{
			// The failure is recorded as Unity would log it, and Run still runs the frame after
			// the call.
			Engine.errors.Add(e.InnerException);
			Console.WriteLine("! " + target + ": " + e.InnerException);
		}
	}

	/// <summary>Drives the active truck straight to (x, z), facing where it goes; stops on arrival or when the game pauses.</summary>
	public static void Drive(float x, float z, float kmh)
	{
		GControler gc = GControler.Instance;
		// Only the truck chosen by idTruck is driven; while it is in the garage (inactive) the
		// command fails.
		GameObject truck = gc.truckChanger[gc.idTruck];
		if (!truck.activeInHierarchy) throw new ArgumentException("no truck is out of the garage");
		var controller = truck.GetComponent<RCCCarControllerV2>();
		var body = truck.GetComponent<Rigidbody>();
		// The target keeps the truck's height, so only x and z change.
		Vector3 target = new Vector3(x, truck.transform.position.y, z);
		while (Time.timeScale > 0 && truck.activeInHierarchy && Engine.requestedScene < 0)
		{
			Vector3 way = target - truck.transform.position;
			// The capped step lands exactly on the target, so the loop stops here before
			// LookRotation would get a zero vector.
			if (way.magnitude < 0.01f) break;
			truck.transform.rotation = Quaternion.LookRotation(way);
			// At 36 km/h and time scale 1 the truck moves 10 m/s × 0.1 s = 1 m a frame, so 50 m
			// takes 50 frames. The last step is cut to the distance left.
			truck.transform.position += way.normalized * Math.Min(kmh / 3.6f * Step * Time.timeScale, way.magnitude);
			// Speed and velocity are set each frame so the scripts, and the collision velocity in
			// Engine.Physics, see a moving truck.
			controller.speed = kmh;
			body.velocity = way.normalized * (kmh / 3.6f);
			Engine.Frame(Step);
		}
		// After the loop, for whatever reason it ended, the truck is left standing.
		controller.speed = 0;
		body.velocity = Vector3.zero;
	}

	static void Print()
	{
		// The cloud screen prints only whether its loading panel is active and the text of
		// charText.
		if (cloudBook != null)
		{
			Console.WriteLine($"[cloud book {cloudBook}] loading panel {(GameObject.Find("loadingPanel") != null ? "shown" : "hidden")}");
			Console.WriteLine(GameObject.Find("charText").GetComponent<Text>().text);
			return;
		}
		GControler gc = GControler.Instance;
		GameObject truck = gc.truckChanger[gc.idTruck];
		var tm = truck.GetComponent<TruckManager>();
		var car = truck.GetComponent<RCCCarControllerV2>();
		TruckManager.TruckInfo info = tm.truckContainer;
		TruckManager.TextManager texts = tm.textConteiner;
		// A panel counts as shown when GameObject.Find returns it, that is, when it is active in
		// the hierarchy.
		string[] panels = { "tutor", "winPanel", "deathWindow", "loading", "missFailed", "cargoPanel", "btnRefuels", "btnRepair", "stop", "stopSignal", "testPanel", "MissionArrow" };
		var follow = gc.trCam;
		var arrow = UnityEngine.Object.FindObjectOfType<Arrow2D>();
		var traffic = UnityEngine.Object.FindObjectOfType<spawnbotonwp>();
		var mark = GameObject.Find("MissionArrow");
		// "light" is the index of the first active light, or -1 when none is on.
		Console.WriteLine($"[frame {Time.frameCount}] time scale {Time.timeScale}  truck {gc.idTruck} {(truck.activeInHierarchy ? "out" : "in the garage")} at {truck.transform.position} heading {truck.transform.eulerAngles.y:F0}, {car.speed:F0} of {car.maxspeed:F0} km/h, torque {car.engineTorque:F0}, steering {(car.useAccelerometerForSteer ? "accelerometer" : car.steeringWheelControl ? "wheel" : "buttons")}, light {Array.FindIndex(tm.lights, l => l.activeSelf)}, gas {tm.gas.GetComponent<RCCUIController>().input:F2}");
		Console.WriteLine($"money {gc.money}  level {texts.levelText.text}  xp {info.xpCurrent:F0}/{info.xpMax}  fuel {info.fuelCurrent:F0}/{info.fuelMax}  health {info.currentHealth:F0}/{info.maxHealth}  upgrades health {gc.stats.lvlHealth} fuel {gc.stats.lvlFuel} speed {gc.stats.lvlSpeed} acceleration {gc.stats.lvlAcceleration}  trucks bought {gc.boughtTruck}, shop shows {gc.trShop.i} for {gc.trShop.truckShop[gc.trShop.i].Price}");
		// finishCity is 1-based into misCube; 0 means no destination, and then no position is
		// printed.
		Console.WriteLine($"{texts.missionText.text} | {texts.moneyForMissionText.text} | {texts.xpForMissionText.text}  start city {tm.startCity}, finish city {tm.finishCity}" + (tm.finishCity > 0 ? " at " + tm.misCube[tm.finishCity - 1].position : ""));
		Console.WriteLine($"shown: {string.Join(", ", panels.Where(p => GameObject.Find(p) != null))}; text \"{(gc.failText.gameObject.activeSelf ? gc.failText.text : "")}\"; mission button {(tm.imageConteiner.btnMiss.interactable ? "on" : "off")}, shop {(tm.imageConteiner.btnShop.interactable ? "on" : "off")}, fine meter {tm.fineFulles.fillAmount:F2}");
		Console.WriteLine($"arrows: 3D {(mark == null ? "-" : mark.transform.eulerAngles.y.ToString("F0"))}, 2D {arrow.transform.localEulerAngles.z:F0}  camera height {follow.height} distance {follow.distance}  sun {UnityEngine.Object.FindObjectOfType<DayNight>().GetComponent<Light>().intensity:F2}  traffic {GameObject.FindGameObjectsWithTag("car").Length} cars (counted {traffic.currentCountBot})  pedestrian at {UnityEngine.Object.FindObjectOfType<AI>().transform.position}");
		Map map = Map.Instance;
		Console.WriteLine($"map {map.BackGround.anchoredPosition}: " + string.Join(" ", map.objectsOnTheMap.Select(o => o.WorldGO.name + o.MapTr.anchoredPosition)));
		Console.WriteLine("ads asked for: " + string.Join(", ", GBNHZshow.Instance.asked));
	}
}
