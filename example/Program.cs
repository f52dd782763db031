/*
 * Builds a small showroom scene and lets standard input drive it. The scene holds five vehicles,
 * each with four wheel colliders and a door, plus a camera, a spot light and UI objects, all wired
 * into a Manager. Main turns each input line into either a run of frames or a call to a Manager
 * method found by name. After each accepted line it steps one frame and prints the state. Show
 * reads back the same fields that BuildScene fills, so the two must change together.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part for the showroom: it builds the scene, runs the frames, and presses the buttons
/// typed on standard input, a line each: a Manager method with its number where it takes one, or
/// "wait SECONDS". After each line it runs a frame and prints what the buttons change.
/// </summary>
public static class Program
{
	/// <summary>
	/// Only names in this list are looked up on Manager, and they must match exactly, case
	/// included, so a new command needs an entry here.
	/// </summary>
	static readonly string[] Buttons = { "Next", "Previous", "carColor", "carRimColor", "toggleColorChassis",
		"toggleColorWheels", "toggleDoors", "toggleUpFrontWheels", "toggleUpBackWheels", "StartGG",
		"Level1", "Level2", "Level3", "Level4" };

	/// <summary>
	/// Builds a new showroom scene, with Manager and the fields that the scene sets, and returns Manager.
	/// </summary>
	public static Manager BuildScene()
	{
		// Clear resets objects, coroutines, started scripts, time and the requested scene. Without
		// it, a second build (as in the tests) would leave the old scene's scripts running in the
		// frame loop.
		Engine.Clear();
		string[] names = { "Lambo", "Muscle", "Truck", "Ice_VAN", "atv" };
		GameObject[] vehicles = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			vehicles[i] = new GameObject(names[i]);
			// Every vehicle starts hidden. Show picks the first active one, so one must be shown
			// by Manager's first frame before anything is printed.
			vehicles[i].SetActive(false);
			foreach (string wheel in new[] { "FL", "FR", "RL", "RR" })
			{
				// The wheels are made in the order FL, FR, RL, RR, and GetComponentsInChildren
				// returns them in that order, which the tests index into.
				Child("Wheel" + wheel, vehicles[i]).AddComponent<WheelCollider>().suspensionDistance = 0.1f;
			}
			// CloseDoorC takes its closed angle in Start. The engine calls Start only once the
			// vehicle is active in the hierarchy.
			Child("Door", vehicles[i]).AddComponent<CloseDoorC>();
		}
		// Camera.main returns the first object carrying a Camera, which is this one.
		new GameObject("Main Camera").AddComponent<Camera>().transform.localPosition = new Vector3(0, 2, -8);
		Light light = new GameObject("Spot Light").AddComponent<Light>();
		light.spotAngle = 11;
		light.intensity = 1;

		Manager manager = new GameObject("Manager").AddComponent<Manager>();
		manager.objects = vehicles;
		// Body and rims get separate arrays of eight materials, so painting one never changes the
		// other.
		manager.car_materials = Materials();
		manager.car_rims_materials = Materials();
		manager.lightSpot = light;
		manager.colorChassis = Panel("ColorChassis");
		manager.colorWheels = Panel("ColorWheels");
		manager.levels = Panel("Levels");
		manager.colorChassisText = Label("ColorChassisText");
		manager.colorWheelsText = Label("ColorWheelsText");
		manager.hideUIGameObject = new GameObject("HideUI");
		manager.doorsControlImage = new GameObject("DoorsControl");
		for (int i = 0; i < 3; i++)
		{
			// Only the first of the three door-control children starts shown. Show reads them by
			// child index 0 to 2.
			Child("DoorControl" + i, manager.doorsControlImage).SetActive(i == 0);
		}
		manager.upWeeelsImage = new GameObject("UpWheels");
		manager.colorsPane = new GameObject("ColorsPane");
		return manager;
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	// Blank materials: there is no art.
	static Material[] Materials()
	{
		Material[] materials = new Material[8];
		for (int i = 0; i < materials.Length; i++)
		{
			materials[i] = new Material();
		}
		return materials;
	}

	static GameObject Panel(string name)
	{
		GameObject panel = new GameObject(name);
		// Panels start fully transparent, and Fade moves alpha from here toward 0 or 1.
		panel.AddComponent<CanvasGroup>().alpha = 0;
		return panel;
	}

	static Text Label(string name)
	{
		GameObject label = new GameObject(name);
		label.AddComponent<Outline>();
		return label.AddComponent<Text>();
	}

	public static void Main()
	{
		// The invariant culture makes "0.5" parse as a number and makes the output use a dot,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Manager manager = BuildScene();
		// This first frame runs Start on every active script, Manager included, before the opening
		// state is printed.
		Engine.Frame();
		Show(manager);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			// A rejected line prints its reason and runs no frame, so bad input never moves time
			// on.
			string error = Press(manager, words);
			if (error != null)
			{
				Console.WriteLine(error);
				continue;
			}
			Engine.Frame();
			Show(manager);
		}
	}

	// Carries out one line, or says why it can't.
	static string Press(Manager manager, string[] words)
	{
		int number = 0;
		if (words[0] == "wait")
		{
			if (words.Length != 2 || !float.TryParse(words[1], out float seconds) || seconds < 0)
			{
				return "wait takes a number of seconds";
			}
			// The loop starts at 1 because Main runs one more frame afterwards. For example, "wait
			// 1" runs 29 frames here (1 / 0.033333335 is just under 30) plus Main's one, which
			// makes 30.
			for (int i = 1; i < seconds / Engine.frameTime; i++)
			{
				Engine.Frame();
			}
			return null;
		}
		if (Array.IndexOf(Buttons, words[0]) < 0)
		{
			return "unknown command: " + words[0];
		}
		MethodInfo button = typeof(Manager).GetMethod(words[0]);
		// Whether a number is expected depends only on whether the method has one parameter.
		bool takesNumber = button.GetParameters().Length == 1;
		if (words.Length != (takesNumber ? 2 : 1) || takesNumber && !int.TryParse(words[1], out number))
		{
			return words[0] + (takesNumber ? " takes one whole number" : " takes no number");
		}
		button.Invoke(manager, takesNumber ? new object[] { number } : null);
		return null;
	}

	static void Show(Manager m)
	{
		GameObject car = Array.Find(m.objects, o => o.activeSelf);
		string name = car.name;
		Transform doors = m.doorsControlImage.transform;
		Console.WriteLine("vehicle " + Array.IndexOf(m.objects, car) + " " + name + ", camera " + Camera.main.transform.localPosition);
		Console.WriteLine("shown: hideUI " + On(m.hideUIGameObject) + ", colorsPane " + On(m.colorsPane)
			+ ", doorsControl " + On(m.doorsControlImage) + " [" + On(doors.GetChild(0).gameObject) + " "
			+ On(doors.GetChild(1).gameObject) + " " + On(doors.GetChild(2).gameObject) + "], upWheels " + On(m.upWeeelsImage));
		Console.WriteLine("light " + m.lightSpot.spotAngle + " deg, intensity " + m.lightSpot.intensity);
		// For a Truck the body comes from slot 4 and the rims from slot 4, and for the atv the
		// rims come from slot 6. Other names go through Manager's lookup, and a null result prints
		// as "-".
		Material body = name.Contains("Truck") ? m.car_materials[4] : m.GetMaterialForCar(name);
		Material rims = name.Contains("Truck") ? m.car_rims_materials[4]
			: name.Contains("atv") ? m.car_rims_materials[6] : m.GetMaterialForCarRim(name);
		Console.WriteLine("body " + (body == null ? "-" : Hex(body.color)) + ", rims " + (rims == null ? "-" : Hex(rims.color)));
		Console.WriteLine("palettes: body " + Palette(m.colorChassis, m.colorChassisText) + ", rims "
			+ Palette(m.colorWheels, m.colorWheelsText) + "; levels " + Alpha(m.levels));
		string wheels = "";
		foreach (WheelCollider wheel in car.transform.GetComponentsInChildren<WheelCollider>())
		{
			wheels += " " + wheel.name + " " + wheel.suspensionDistance.ToString("0.##");
		}
		Console.WriteLine("door " + car.transform.GetComponentsInChildren<CloseDoorC>()[0].transform.localEulerAngles.y.ToString("0.#")
			+ " deg, wheels" + wheels);
		Console.WriteLine("levelIndex " + AndroidAdMobBannerInterstitial.levelIndex + ", selectedCarIndex "
			+ RCC_Demo.selectedCarIndex + ", scene " + (SceneManager.requested < 0 ? "-" : SceneManager.requested.ToString()));
		Console.WriteLine();
	}

	static string On(GameObject go)
	{
		return go.activeSelf ? "on" : "off";
	}

	static string Alpha(GameObject panel)
	{
		return panel.GetComponent<CanvasGroup>().alpha.ToString("0.00");
	}

	static string Palette(GameObject panel, Text text)
	{
		return Alpha(panel) + " outline " + Hex(text.GetComponent<Outline>().effectColor);
	}

	static string Hex(Color c)
	{
		return "#" + Byte(c.r) + Byte(c.g) + Byte(c.b);
	}

	static string Byte(float f)
	{
		// The channel is clamped to 0..1, scaled to 255, rounded half to even and written as two
		// hex digits. For example, 0.5 becomes 127.5, then 128, then "80".
		return ((int)Math.Round(Math.Clamp(f, 0, 1) * 255)).ToString("X2");
	}
}
