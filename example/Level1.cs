using System.Reflection;
using UnityEngine;

/// <summary>
/// What the level1 scene holds, laid out in code as the scene file would: the main camera with
/// GameSetup, the ArmyJeep with CarController and its arrow, two destinations and a hurdle.
/// </summary>
public class Level1 {
	public Camera camera;
	public GameSetup setup;
	public CarController car;
	public LookAtTarget arrow;
	public GameObject hurdle;

	public static Level1 Load () {
		Application.levels = new[] { "menu", "level1", "level2", "level3", "level4", "level5" };
		Application.LoadLevel(1);
		Application.platform = RuntimePlatform.WindowsEditor;
		Screen.width = 800;
		Screen.height = 480;
		Level1 level = new Level1();

		GameObject main = Part("MainCamera", null, new Vector3(0, 0, -10));
		main.tag = "MainCamera";
		level.camera = main.AddComponent<Camera>();
		level.setup = main.AddComponent<GameSetup>();
		level.setup.maxTime = 120;
		// Its dialogs, bars and buttons are plain objects, hidden until the script shows them.
		foreach (FieldInfo field in typeof(GameSetup).GetFields()) {
			if (field.FieldType == typeof(GameObject)) {
				GameObject part = new GameObject(field.Name);
				part.SetActive(false);
				field.SetValue(level.setup, part);
			}
			else if (field.FieldType == typeof(TextMesh)) {
				field.SetValue(level.setup, new GameObject(field.Name).AddComponent<TextMesh>());
			}
		}

		GameObject jeep = Part("ArmyJeep", null, new Vector3(0, 0, 0));
		jeep.AddComponent<Rigidbody>().mass = 1500;
		CarController car = level.car = jeep.AddComponent<CarController>();
		car.hcamera = level.camera;
		car.enginePower = 500;
		car.maxSpeed = 80;
		car.deacclerationSpeed = 10;
		car.Center_of_Mass_Break = new Vector3(0, -1, 0.5f);
		car.wheels = new Transform[4];
		car.tyre = new Transform[4];
		for (int i = 0; i < 4; i++) {
			GameObject wheel = Part("Wheel" + i, jeep, new Vector3(i % 2 == 0 ? -1 : 1, i < 2 ? 1 : -1, 0));
			wheel.AddComponent<WheelCollider>().radius = 0.5f;
			car.wheels[i] = wheel.transform;
			car.tyre[i] = Part("Tyre" + i, wheel, wheel.transform.position).transform;
		}
		car.frdisks = new[] { Part("Disk0", jeep, car.wheels[0].position).transform, Part("Disk1", jeep, car.wheels[1].position).transform };
		car.gearForward = new Sprite { name = "gearForward" };
		car.gearReverse = new Sprite { name = "gearReverse" };
		car.joyForward = new Sprite { name = "joyForward" };
		car.joyReverse = new Sprite { name = "joyReverse" };
		// Start moves the pads' x to the right edge, so they differ in height.
		car.GasPad = Pad("GasPad", new Vector3(6, -3, 0), car.gearForward);
		car.BreakPad = Pad("BreakPad", new Vector3(4, -3, 0), car.gearForward);
		car.GearPad = Pad("GearPad", new Vector3(6, 3, 0), car.gearForward);
		car.joystick = Pad("Joystick", new Vector3(-6, -3, 0), car.joyForward);
		car.popUp = Part("PopUp", jeep, new Vector3(0, 2, 0));
		car.popUp.AddComponent<Animation>();

		level.arrow = Part("Arrow", jeep, new Vector3(0, 1, 0)).AddComponent<LookAtTarget>();
		level.arrow.targets = new Transform[2];
		for (int i = 0; i < 2; i++) {
			GameObject destination = Part("Destination" + i, null, new Vector3(5 - 10 * i, 0, 20 * (i + 1)));
			destination.tag = "destination";
			destination.AddComponent<Collider>();
			level.arrow.targets[i] = destination.transform;
		}
		level.hurdle = Part("Hurdle", null, new Vector3(0, 10, 0));
		level.hurdle.tag = "hurdle";
		return level;
	}

	/// <summary>Where the object shows on the screen, for the player's mouse or finger.</summary>
	public Vector3 ScreenPoint (GameObject o) {
		return camera.WorldToScreenPoint(o.transform.position);
	}

	/// <summary>The player's mouse over the object, held or let go, for one frame.</summary>
	public void Mouse (GameObject o, bool held) {
		Input.mousePosition = ScreenPoint(o);
		Input.mouseHeld = held;
		Engine.Frame(0.1f);
	}

	public WheelCollider Wheel (int i) {
		return car.wheels[i].GetComponent<WheelCollider>();
	}

	/// <summary>Runs frames of 0.1 s for the given time.</summary>
	public static void Run (float seconds) {
		for (float t = 0; t < seconds - 0.001f; t += 0.1f) {
			Engine.Frame(0.1f);
		}
	}

	static GameObject Part (string name, GameObject parent, Vector3 position) {
		GameObject part = new GameObject(name);
		part.transform.position = position;
		part.transform.parent = parent ? parent.transform : null;
		return part;
	}

	static GameObject Pad (string name, Vector3 position, Sprite sprite) {
		GameObject pad = Part(name, null, position);
		pad.AddComponent<Collider>();
		pad.AddComponent<SpriteRenderer>().sprite = sprite;
		return pad;
	}
}
