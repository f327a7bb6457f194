// Stand-in for the Unity 4 engine (UnityEngine): the frame loop, time, input, screen, levels,
// player prefs, resources and ray casts, as far as the game's scripts use them. A host sets the
// input and calls Engine.Frame as Unity's player loop would. Not Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The host's side of the stand-in: runs frames and resets all static state.</summary>
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();

		/// <summary>
		/// One frame: Start once for each new script, Update for every enabled script of an active
		/// object, the coroutines whose wait is over, then the objects destroyed during the frame go.
		/// </summary>
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour script in Running().Where(s => !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in Running())
				Call(script, "Update");
			foreach (Routine routine in routines.ToArray()) {
				if (routine.owner.destroyed)
					routines.Remove(routine);
				else if (Time.time >= routine.resumeAt) {
					routines.Remove(routine);
					Resume(routine);
				}
			}
			foreach (Object o in doomed.ToArray())
				Remove(o);
			doomed.Clear();
			Input.EndFrame();
		}

		/// <summary>Empties the scene and puts time, input, prefs, screen and levels back as new.</summary>
		public static void Reset() {
			Clear();
			doomed.Clear();
			Time.timeScale = 1;
			Time.deltaTime = Time.time = Time.timeSinceLevelLoad = 0;
			Input.mousePosition = Input.acceleration = new Vector3(0, 0, 0);
			Input.mouseHeld = false;
			Input.touches = new Touch[0];
			Input.EndFrame();
			Screen.width = 800;
			Screen.height = 480;
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.LoadLevel(0);
			PlayerPrefs.values.Clear();
		}

		internal static void Clear() {
			foreach (GameObject g in scene)
				g.destroyed = true;
			scene.Clear();
			routines.Clear();
		}

		internal static void Resume(Routine routine) {
			if (!routine.steps.MoveNext())
				return;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add(routine);
		}

		static IEnumerable<MonoBehaviour> Running() {
			return scene.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).Where(s => s.enabled && !s.destroyed);
		}

		static void Call(MonoBehaviour script, string method) {
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				m.Invoke(script, null);
		}

		static void Remove(Object o) {
			Component component = o as Component;
			if (component != null) {
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			foreach (GameObject g in scene.Where(g => IsUnder(g.transform, (GameObject)o)).ToArray()) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				scene.Remove(g);
			}
		}

		static bool IsUnder(Transform t, GameObject root) {
			return t && (t.gameObject == root || IsUnder(t.parent, root));
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	/// <summary>Input as the host sets it before a frame.</summary>
	public static class Input {
		public static Vector3 mousePosition, acceleration;
		/// <summary>Whether the left mouse button is held this frame.</summary>
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		/// <summary>Keys pressed this frame; emptied when the frame ends.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool heldLastFrame;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !heldLastFrame; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && heldLastFrame; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void EndFrame() {
			heldLastFrame = mouseHeld;
			keysDown.Clear();
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		/// <summary>The build list of level names, set by the host.</summary>
		public static string[] levels = new string[0];
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return levels[loadedLevel]; } }

		/// <summary>Records the level and empties the scene; the host lays the new level out.</summary>
		public static void LoadLevel(int index) {
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			Engine.Clear();
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	/// <summary>Loads from the Resources folder beside the build: an object of the asked type named after the file.</summary>
	public static class Resources {
		public static Object Load(string path, Type type) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder) || !Directory.EnumerateFiles(folder, Path.GetFileName(path) + ".*").Any())
				return null;
			Object loaded = (Object)Activator.CreateInstance(type);
			loaded.name = Path.GetFileName(path);
			return loaded;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Physics {
		/// <summary>The nearest collider of an active object whose box the ray crosses.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())) {
				float near = 0, far = float.MaxValue;
				for (int axis = 0; axis < 3; axis++) {
					float low = c.transform.position[axis] - c.size[axis] / 2, high = c.transform.position[axis] + c.size[axis] / 2;
					float o = ray.origin[axis], d = ray.direction[axis];
					if (d == 0) {
						if (o < low || o > high)
							far = -1;
						continue;
					}
					near = Math.Max(near, Math.Min((low - o) / d, (high - o) / d));
					far = Math.Min(far, Math.Max((low - o) / d, (high - o) / d));
				}
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider;
		}
	}
}
