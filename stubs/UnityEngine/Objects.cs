// Stand-in for the Unity 4 engine (UnityEngine): objects, components and the Unity 4 shortcuts the
// game's scripts use. A host lays a scene out in code with them. No rendering, physics simulation
// or audio output: the components keep what is set on them. Not Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>A destroyed or missing object tests false, and equals null, as in Unity.</summary>
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a is null || b is null ? !(bool)a && !(bool)b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.doomed.Add(o); }

		/// <summary>Clones a GameObject with its components (not its children) into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original, clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.SetActive(source.activeSelf);
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour) ((MonoBehaviour)copy).started = false;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>An active object by name, or by a "Parent/Child" path.</summary>
		public static GameObject Find(string path) {
			string[] names = path.Split('/');
			return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && PathEndsAt(g.transform, names, names.Length - 1));
		}

		static bool PathEndsAt(Transform t, string[] names, int i) {
			return t && t.name == names[i] && (i == 0 || PathEndsAt(t.parent, names, i - 1));
		}

		public static GameObject FindWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		/// <summary>Calls the named method, of any access, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				MethodInfo method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				if (method != null)
					method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Light light { get { return gameObject.light; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs to the first yield now; the frame call resumes it when its wait is over.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, steps = routine }); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	/// <summary>Unity's camera reduced to an orthographic view along +z.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		float pixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3(d.x * pixelsPerUnit + Screen.width / 2f, d.y * pixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return transform.position + new Vector3((p.x - Screen.width / 2f) / pixelsPerUnit, (p.y - Screen.height / 2f) / pixelsPerUnit, p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class Collider : Component {
		/// <summary>The box that rays hit, centred on the transform; set by the scene.</summary>
		public Vector3 size = Vector3.one;
	}

	/// <summary>Keeps what the scripts set; rpm and radius are set by the host in place of physics.</summary>
	public class WheelCollider : Collider {
		public float steerAngle, motorTorque, brakeTorque, rpm, radius;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public RigidbodyInterpolation interpolation;
		public Vector3 centerOfMass;
		public float mass = 1;
	}

	public class AudioClip : Object {
	}

	public class Texture2D : Object {
	}

	public class Sprite : Object {
	}

	/// <summary>Plays nothing; it only keeps whether a clip is playing.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		bool playing;
		float startTime;

		public bool isPlaying { get { return clip && playing && Time.time >= startTime; } }

		public void PlayDelayed(float delay) {
			playing = true;
			startTime = Time.time + delay;
		}

		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Material : Object {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Animation : Behaviour {
		string played;

		public bool Play(string animation) {
			played = animation;
			return true;
		}

		public bool IsPlaying(string animation) { return played == animation; }
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
