// Part of the engine stand-in (see Object.cs): the host side's one class (step a frame, register the
// scene builder) and the engine's static services. PlayerPrefs are kept in the text file named by the
// PLAYERPREFS_FILE setting (default playerprefs.txt in the working folder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>> ();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]> ();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();
		static List<string> levels = new List<string> ();
		static GameObject mouseOver, mouseDown;
		static float fixedTime;
		internal static string pendingLevel;
		internal static bool loading;

		/// <summary>Builds the named scene's objects; called by Application.LoadLevel.</summary>
		public static Action<string> SceneBuilder;
		public static bool HasQuit { get; internal set; }

		public static void Step (float deltaTime)
		{
			Time.unscaledDeltaTime = deltaTime;
			Time.unscaledTime += deltaTime;
			// deltaTime is not capped here, whereas Unity limits it with Time.maximumDeltaTime, so
			// one long step here can run many fixed updates.
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start", null);
			}
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				foreach (Rigidbody r in Active<Rigidbody> ())
					r.position += r.velocity * Time.fixedDeltaTime;
				Each ("FixedUpdate");
				Triggers ();
			}
			Mouse ();
			Each ("Update");
			foreach (Coroutine c in routines.ToList ())
				c.Step ();
			routines.RemoveAll (c => c.done);
			Each ("LateUpdate");
			Input.EndFrame ();
			Time.frameCount++;
			foreach (var d in destroyQueue.Where (d => d.Value <= Time.time).ToList ()) {
				destroyQueue.Remove (d);
				DestroyNow (d.Key);
			}
			if (pendingLevel != null)
				Load ();
		}

		// A snapshot of the components of type T on the active objects.
		internal static List<T> Active<T> () where T : class
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<T> ()).ToList ();
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			return Active<MonoBehaviour> ().Where (b => b.enabled).ToList ();
		}

		static void Each (string message)
		{
			foreach (MonoBehaviour b in Live ())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call (b, message, null);
		}

		static void Load ()
		{
			string level = pendingLevel;
			pendingLevel = null;
			HasQuit = false;
			foreach (GameObject go in objects.Where (o => o.transform.parent == null).ToList ())
				DestroyNow (go);
			routines.Clear ();
			destroyQueue.Clear ();
			touching.Clear ();
			if (!levels.Contains (level))
				levels.Add (level);
			Application.loadedLevelName = level;
			// As a scene file does: every field is set before the first Awake.
			loading = true;
			SceneBuilder (level);
			loading = false;
			foreach (GameObject go in objects.Where (o => o.activeInHierarchy).ToList ())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
					if (!b.awoken && go.activeInHierarchy)
						Wake (b);
			// The level index passed is the scene's place in the order scenes were first loaded in
			// this run, not its build settings index as in Unity.
			foreach (GameObject go in objects.ToList ())
				Send (go, "OnLevelWasLoaded", levels.IndexOf (level));
		}

		static void DestroyNow (Object o)
		{
			var go = o as GameObject;
			if (o.destroyed)
				return;
			if (go) {
				foreach (Transform child in go.transform.children.ToList ())
					DestroyNow (child.gameObject);
				foreach (Component c in go.components.ToList ())
					DestroyNow (c);
				go.transform.parent = null;
				objects.Remove (go);
			} else if (o is Component) {
				var b = o as MonoBehaviour;
				if (b != null && b.awoken)
					Call (b, "OnDestroy", null);
				((Component)o).gameObject.components.Remove ((Component)o);
			}
			o.destroyed = true;
		}

		internal static IEnumerable<MonoBehaviour> BehavioursIn (GameObject go)
		{
			var all = go.components.OfType<MonoBehaviour> ().ToList ();
			foreach (Transform child in go.transform.children.ToList ())
				if (child.gameObject.activeSelf)
					all.AddRange (BehavioursIn (child.gameObject));
			return all;
		}

		internal static void Wake (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake", null);
			}
			if (b.enabled)
				Call (b, "OnEnable", null);
		}

		internal static void Send (GameObject go, string message, object value)
		{
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
					Call (b, message, value);
		}

		// Calls the method of that name (private too, the most derived declaration) whose parameters fit;
		// a message that returns IEnumerator runs as a coroutine.
		internal static object Call (MonoBehaviour b, string name, object value, bool asMessage = true)
		{
			MethodInfo[] found;
			string key = b.GetType ().FullName + "." + name;
			if (!methods.TryGetValue (key, out found)) {
				found = new MethodInfo[0];
				for (Type t = b.GetType (); t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where (m => m.Name == name).ToArray ();
				methods [key] = found;
			}
			object result = null;
			foreach (MethodInfo m in found) {
				ParameterInfo[] p = m.GetParameters ();
				if (p.Length > 1 || p.Length == 1 && !p [0].ParameterType.IsInstanceOfType (value))
					continue;
				try {
					result = m.Invoke (b, p.Length == 0 ? null : new[] { value });
				} catch (TargetInvocationException e) {
					Debug.LogException (e.InnerException);
				}
				if (asMessage && result is IEnumerator)
					b.StartCoroutine ((IEnumerator)result);
			}
			return result;
		}

		static void Triggers ()
		{
			List<BoxCollider> colliders = Active<BoxCollider> ().Where (c => c.enabled).ToList ();
			var now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider a = colliders [i], b = colliders [j];
					Vector3 amin, amax, bmin, bmax;
					if (!(a.isTrigger || b.isTrigger) || !(a.rigidbody || b.rigidbody))
						continue;
					a.WorldBounds (out amin, out amax);
					b.WorldBounds (out bmin, out bmax);
					// Only box colliders take part, tested by world-aligned bounds, so rotated
					// boxes can count as touching where Unity would not. OnTriggerStay and
					// OnTriggerExit are never sent, unlike in Unity.
					if (Enumerable.Range (0, 3).Any (axis => amin [axis] > bmax [axis] || bmin [axis] > amax [axis]))
						continue;
					var pair = Tuple.Create<Collider, Collider> (a, b);
					now.Add (pair);
					if (!touching.Contains (pair)) {
						Send (a.gameObject, "OnTriggerEnter", b);
						Send (b.gameObject, "OnTriggerEnter", a);
					}
				}
			touching = now;
		}

		// OnMouse* messages for the collider under the mouse, seen through the enabled cameras.
		static void Mouse ()
		{
			GameObject over = null;
			RaycastHit hit;
			foreach (Camera cam in Active<Camera> ().Where (c => c.enabled))
				if (over == null && Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit, 1000))
					over = hit.collider.gameObject;
			if (over != mouseOver) {
				if (mouseOver)
					Send (mouseOver, "OnMouseExit", null);
				if (over)
					Send (over, "OnMouseEnter", null);
				mouseOver = over;
			}
			if (over)
				Send (over, "OnMouseOver", null);
			if (over && Input.GetKeyDown (KeyCode.Mouse0))
				Send (mouseDown = over, "OnMouseDown", null);
			if (mouseDown && Input.GetKeyUp (KeyCode.Mouse0)) {
				Send (mouseDown, "OnMouseUp", null);
				mouseDown = null;
			}
		}

		internal static void Quit ()
		{
			foreach (GameObject go in objects.ToList ())
				Send (go, "OnApplicationQuit", null);
			HasQuit = true;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime, fixedDeltaTime = .02f, timeScale = 1;
		public static int frameCount;
	}

	public enum KeyCode { None, Escape, R, LeftShift, RightShift, Mouse0 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Input is state that the host side sets: keys held, axes, mouse, touches, acceleration.
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), heldBefore = new HashSet<KeyCode> ();
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 mousePosition, acceleration;
		public static Touch[] touches = new Touch[0];

		public static void SetKey (KeyCode key, bool down) { if (down) held.Add (key); else held.Remove (key); }
		public static void SetAxis (string axisName, float value) { axes [axisName] = value; }
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return held.Contains (key) && !heldBefore.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return !held.Contains (key) && heldBefore.Contains (key); }
		public static bool anyKeyDown { get { return held.Any (k => !heldBefore.Contains (k)); } }
		public static bool GetMouseButton (int button) { return GetKey (KeyCode.Mouse0 + button); }
		/// <summary>
		/// An axis that was never set reads as 0 here, whereas Unity throws for an axis name that
		/// is not set up.
		/// </summary>
		public static float GetAxisRaw (string axisName) { float v; return axes.TryGetValue (axisName, out v) ? v : 0; }
		internal static void EndFrame () { heldBefore = new HashSet<KeyCode> (held); }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, showCursor = true;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android, WindowsWebPlayer, OSXWebPlayer }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene changes at the end of this frame.</summary>
		public static void LoadLevel (string name) { Host.pendingLevel = name; }
		public static void Quit () { Host.Quit (); }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static readonly string[] names = Enum.GetNames (typeof(QualityLevel));
		public static QualityLevel currentLevel = QualityLevel.Fantastic;
		public static int GetQualityLevel () { return (int)currentLevel; }
		public static void SetQualityLevel (int index) { currentLevel = (QualityLevel)index; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath))
						foreach (string line in File.ReadAllLines (FilePath).Where (l => l.Contains ('\t')))
							values [line.Substring (0, line.IndexOf ('\t'))] = line.Substring (line.IndexOf ('\t') + 1);
				}
				return values;
			}
		}

		static string FilePath { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static void Set (string key, string value)
		{
			Values [key] = value;
			// Each set rewrites the whole file at once; Unity writes prefs only on Save or when
			// the application quits.
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "\t" + p.Value));
		}

		static string Get (string key) { string v; return Values.TryGetValue (key, out v) ? v : null; }

		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static int GetInt (string key, int defaultValue = 0) { int v; return int.TryParse (Get (key), out v) ? v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return Get (key) ?? defaultValue; }

		public static void DeleteAll ()
		{
			Values.Clear ();
			File.WriteAllLines (FilePath, new string[0]);
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		public static void LogException (Exception e) { Console.WriteLine ("Exception: " + e); }
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance, int layerMask = -1)
		{
			hit = new RaycastHit { distance = distance };
			foreach (BoxCollider c in Host.Active<BoxCollider> ().Where (c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0)) {
				// The ray in the box's own space, where the box is axis-aligned.
				Vector3 o = c.transform.InverseTransformPoint (ray.origin) - c.center, d = c.transform.InverseTransformPoint (ray.origin + ray.direction) - c.center - o;
				float near = 0, far = hit.distance;
				for (int axis = 0; axis < 3 && near <= far; axis++) {
					float half = c.size [axis] / 2;
					if (Mathf.Abs (d [axis]) < 1e-8f) {
						if (Mathf.Abs (o [axis]) > half)
							far = -1;
						continue;
					}
					float t1 = (-half - o [axis]) / d [axis], t2 = (half - o [axis]) / d [axis];
					near = Mathf.Max (near, Mathf.Min (t1, t2));
					far = Mathf.Min (far, Mathf.Max (t1, t2));
				}
				// A box that contains the ray's origin is hit at distance 0 here, whereas Unity's
				// raycasts skip colliders that the origin is inside.
				if (near <= far && (hit.collider == null || near < hit.distance))
					hit = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
			}
			return hit.collider != null;
		}
	}
}
