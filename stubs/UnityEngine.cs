// Stand-in for the Unity engine, which no registry serves: objects, components, transforms, box
// ray casts, input, player prefs, scenes and a frame loop for the host to run. Nothing is drawn and
// no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		/// <summary>
		/// An index other than 0 or 1 gives z here, unlike Unity, which throws for any index
		/// outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
		public override string ToString () => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		static Quaternion AngleAxis (float degrees, Vector3 axis) {
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}
		// Z first, then X, then Y, as the engine turns Euler angles.
		public static Quaternion Euler (float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion LookRotation (Vector3 forward) {
			double deg = 180 / Math.PI;
			return Euler((float)(-Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * deg), (float)(Math.Atan2(forward.x, forward.z) * deg), 0);
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs(f);
	}

	public enum Space { World, Self }

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// Destruction happens at once in this stub, unlike Unity, which waits until the end of the
		/// current frame.
		/// </summary>
		public static void Destroy (Object obj) { obj.Kill(); }
		public static void DestroyObject (Object obj) { Destroy(obj); }
		/// <summary>
		/// Walks up to the root and keeps that, unlike Unity, which keeps only root objects and
		/// warns about any other.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			Transform t = ((target as GameObject)?.transform ?? (Component)target).transform;
			while (t.parent is not null) t = t.parent;
			t.gameObject.scene = SceneManager.DontDestroyOnLoad;
		}
		internal virtual void Kill () { destroyed = true; }

		// As in the engine, a destroyed object equals null.
		public static bool operator == (Object a, Object b) => ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => base.Equals(other);
		public override int GetHashCode () => base.GetHashCode();
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal int scene = SceneManager.active;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (!SceneManager.building && transform is not null && activeInHierarchy) Wake(component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Searches inactive children too, unlike Unity, which by default returns a component only
		/// from an active object.
		/// </summary>
		public T GetComponentInChildren<T> () => new[] { GetComponent<T>() }.Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>())).FirstOrDefault(c => c is not null);

		public static GameObject Find (string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy && !SceneManager.building) Enable();
		}

		// Awake (once) then OnEnable for every component of this now active object and its active children.
		internal void Enable () {
			foreach (Component c in components.ToList()) Wake(c);
			foreach (Transform child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Enable();
		}

		static void Wake (Component c) {
			if (c is MonoBehaviour b && !b.destroyed) {
				if (!b.awoken) {
					b.awoken = true;
					PlayerLoop.Send(b, "Awake");
				}
				PlayerLoop.Send(b, "OnEnable");
			}
		}

		/// <summary>
		/// A method that no behaviour has is skipped silently here, unlike Unity, which by default
		/// logs an error.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) if (b.Live) PlayerLoop.Send(b, methodName);
		}

		internal override void Kill () {
			if (destroyed) return;
			base.Kill();
			all.Remove(this);
			foreach (Component c in components.ToList()) c.Kill();
			foreach (Transform child in transform.children.ToList()) child.gameObject.Kill();
			transform.parent?.children.Remove(transform);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal bool Live => !destroyed && gameObject.activeInHierarchy;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T>();
		public bool CompareTag (string tag) => gameObject.tag == tag;
		internal override void Kill () {
			base.Kill();
			if (!gameObject.destroyed) gameObject.components.Remove(this);
		}
	}

	public class Transform : Component {
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localPosition { get => local; set => local = value; }
		// Children move with their parent; a parent's rotation is not passed on here.
		public Vector3 position {
			get => parentTransform is null ? local : parentTransform.position + local;
			set => local = parentTransform is null ? value : value - parentTransform.position;
		}
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public void Translate (Vector3 translation) { position += rotation * translation; }

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo) {
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
		}

		/// <summary>
		/// Matches only a direct child's exact name, unlike Unity, where the name may be a path
		/// through several levels.
		/// </summary>
		public Transform FindChild (string name) => children.Find(c => c.name == name);
		public Transform GetChild (int index) => children[index];
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public void Invoke (string methodName, float time) { PlayerLoop.timers.Add((this, methodName, PlayerLoop.time + time)); }
		public void CancelInvoke (string methodName) { PlayerLoop.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
		/// <summary>
		/// On an inactive object the coroutine is dropped silently here, unlike Unity, which logs
		/// an error and does not start it.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { PlayerLoop.Step(new PlayerLoop.Routine { owner = Alive(), steps = routine }); }
		public void StopAllCoroutines () {
			MonoBehaviour self = Alive();
			PlayerLoop.routines.RemoveAll(r => r.owner == self);
		}

		// As in the engine, a destroyed behaviour throws when used, and one that woke gets OnDestroy.
		MonoBehaviour Alive () => destroyed ? throw new NullReferenceException("The object of type " + GetType().Name + " has been destroyed but you are still trying to access it.") : this;
		/// <summary>
		/// No OnDisable comes before OnDestroy here, unlike Unity, which first sends OnDisable to
		/// an enabled behaviour.
		/// </summary>
		internal override void Kill () {
			if (awoken && !destroyed) PlayerLoop.Send(this, "OnDestroy");
			base.Kill();
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		/// <summary>
		/// A fixed step for every frame, which the host may set, unlike Unity, where it is the
		/// measured time of the last frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	/// <summary>
	/// The engine's frame loop, run by the host: Start before a behaviour's first frame, then
	/// FixedUpdate and Update, Invoke timers and coroutine steps, for live behaviours only.
	/// </summary>
	public static class PlayerLoop {
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; }
		internal static double time;
		internal static readonly List<(MonoBehaviour owner, string method, double due)> timers = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<Routine> routines = new List<Routine>();

		public static void Run (float seconds) {
			for (long i = (long)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
		}

		static void Frame () {
			time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours) if (!b.started && b.Live) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours) if (b.Live) Send(b, "FixedUpdate");
			foreach (MonoBehaviour b in behaviours) if (b.Live) Send(b, "Update");
			foreach (var t in timers.ToList()) if (t.due <= time + 1e-6 && t.owner.Live && timers.Remove(t)) Send(t.owner, t.method);
			foreach (Routine r in routines.ToList()) if (r.due <= time + 1e-6 && r.owner.Live && routines.Remove(r)) Step(r);
			Input.Clear();
		}

		internal static void Step (Routine r) {
			if (r.owner.Live && Run(() => r.steps.MoveNext())) {
				r.due = time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
				routines.Add(r);
			}
		}

		internal static List<T> Live<T> () where T : Component => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		// Calls the named method, private or not, as the engine sends its messages; a script's
		// exception is written out and the frame goes on.
		internal static object Send (object target, string method, params object[] args) => Call(target, Method(target, method), args);

		internal static MethodInfo Method (object target, string method) => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		internal static object Call (object target, MethodInfo m, object[] args) => m == null ? null : Run(() => m.Invoke(target, args));

		static T Run<T> (Func<T> call) {
			try {
				return call();
			} catch (Exception e) {
				Console.Error.WriteLine((e is TargetInvocationException ? e.InnerException : e).ToString());
				return default;
			}
		}

		/// <summary>Destroys every object and forgets timers, coroutines, scenes and input.</summary>
		public static void Reset () {
			foreach (GameObject g in GameObject.all.ToList()) g.Kill();
			timers.Clear();
			routines.Clear();
			SceneManager.scenes.Clear();
			Input.Clear();
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics {
		/// <summary>
		/// The default mask here covers every layer, unlike Unity's, which leaves out the Ignore
		/// Raycast layer.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out RaycastHit hit, maxDistance, ~0);

		// The nearest active box along the ray within maxDistance; a box the ray starts inside is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			float best = maxDistance;
			foreach (GameObject g in GameObject.all) {
				if (!g.activeInHierarchy || (layerMask & 1 << g.layer) == 0) continue;
				foreach (BoxCollider box in g.components.OfType<BoxCollider>()) {
					// Boxes stay aligned with the world axes and the object's rotation is ignored,
					// unlike Unity, where a box collider turns with its transform.
					Vector3 low = box.transform.position + box.center - box.size / 2, high = low + box.size;
					float near = 0, far = best;
					bool inside = true;
					for (int i = 0; i < 3; i++) {
						inside &= origin[i] > low[i] && origin[i] < high[i];
						if (direction[i] == 0) {
							if (origin[i] < low[i] || origin[i] > high[i]) far = -1;
							continue;
						}
						float a = (low[i] - origin[i]) / direction[i], b = (high[i] - origin[i]) / direction[i];
						near = Math.Max(near, Math.Min(a, b));
						far = Math.Min(far, Math.Max(a, b));
					}
					if (!inside && near <= far) {
						best = near;
						hitInfo.collider = box;
					}
				}
			}
			return hitInfo.collider is not null;
		}
	}

	public enum KeyCode { UpArrow, LeftArrow }

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host sets keys and touches for the next frame; they are cleared after it.</summary>
	public static class Input {
		static readonly List<KeyCode> keys = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool GetKeyDown (KeyCode key) => keys.Contains(key);
		public static void Press (KeyCode key) { keys.Add(key); }
		internal static void Clear () {
			keys.Clear();
			touches = new Touch[0];
		}
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only and lost when the process ends, unlike Unity, which stores prefs on
		/// disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static string GetString (string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static int GetInt (string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static bool HasKey (string key) => prefs.ContainsKey(key);
		public static void DeleteAll () { prefs.Clear(); }
	}

	public static class Handheld {
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which vibrates a handheld device.
		/// </summary>
		public static void Vibrate () { }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	/// <summary>The host registers the scenes in build-index order, each with the method that builds its objects.</summary>
	public static class SceneManager {
		internal const int DontDestroyOnLoad = -1;
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int active;
		internal static bool building;

		public static void Register (string name, Action build) { scenes.Add((name, build)); }

		public static Scene GetActiveScene () => new Scene { name = scenes[active].name };

		/// <summary>
		/// Loads at once, within this call, unlike Unity, where LoadScene finishes loading in the
		/// next frame.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex) {
			Destroy(g => g.scene != DontDestroyOnLoad);
			active = sceneBuildIndex;
			building = true;
			scenes[sceneBuildIndex].build();
			building = false;
			foreach (GameObject g in Roots(g => g.scene == sceneBuildIndex)) if (g.activeSelf) g.Enable();
			foreach (MonoBehaviour b in PlayerLoop.Live<MonoBehaviour>()) if (b.Live) PlayerLoop.Send(b, "OnLevelWasLoaded", sceneBuildIndex);
		}

		public static void UnloadScene (int sceneBuildIndex) { Destroy(g => g.scene == sceneBuildIndex); }

		static List<GameObject> Roots (Func<GameObject, bool> match) => GameObject.all.Where(g => g.transform.parent is null && match(g)).ToList();

		static void Destroy (Func<GameObject, bool> match) {
			foreach (GameObject g in Roots(match)) Object.Destroy(g);
		}
	}
}
