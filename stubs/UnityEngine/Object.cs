// Stand-in for the Unity 4 engine, not the engine: only the types and members that the game's
// scripts call, with just enough behaviour for them to run (life cycle, messages, coroutines,
// transforms, box colliders, prefs). Nothing is rendered, played or animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static implicit operator bool (Object o) { return Alive (o); }
		public static bool operator == (Object a, Object b) { return Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static void Destroy (Object o, float delay = 0f)
		{
			if (Alive (o))
				Host.destroyQueue.Add (new KeyValuePair<Object, float> (o, Time.time + delay));
		}

		public static Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			// Only a GameObject or a Material can be copied here, and any other argument fails the
			// cast to Material. Unity instead copies a component's game object and returns the
			// matching component.
			return go ? Instantiate (go, go.transform.position, go.transform.rotation) : new Material ((Material)original);
		}

		// Prefabs are inactive objects of the scene builder; a clone is always active.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object> ();
			GameObject clone = Clone ((GameObject)original, null, map);
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (c);
						if (v != null && map.ContainsKey (v))
							f.SetValue (c, map [v]);
					}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// In Unity the clone keeps the original's active state.
			clone.SetActive (true);
			return clone;
		}

		static GameObject Clone (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject (source.name + "(Clone)") { layer = source.layer };
			go.activeSelfValue = false;
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				var copy = (Component)c.MemberwiseClone ();
				copy.ResetState ();
				copy.gameObject = go;
				go.components.Add (copy);
				map [c] = copy;
			}
			foreach (Transform child in source.transform.children)
				Clone (child.gameObject, go.transform, map).activeSelfValue = child.gameObject.activeSelf;
			return go;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		public static GameObject Find (string name) { return Host.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name); }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!was && activeInHierarchy && !Host.loading)
				foreach (MonoBehaviour b in Host.BehavioursIn (this))
					Host.Wake (b);
		}

		public void SetActiveRecursively (bool value)
		{
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively (value);
			SetActive (value);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			if (activeInHierarchy && !Host.loading && c is MonoBehaviour)
				Host.Wake ((MonoBehaviour)(object)c);
			return c;
		}

		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : class { return components.OfType<T> ().ToArray (); }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public void SendMessage (string methodName, SendMessageOptions options) { Host.Send (this, methodName, null); }
		/// <summary>
		/// The options argument is ignored here. In Unity, RequireReceiver logs an error when no
		/// component has the method.
		/// </summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Host.Send (this, methodName, value); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () where T : class { return gameObject.GetComponents<T> (); }
		public void SendMessage (string methodName, SendMessageOptions options) { Host.Send (gameObject, methodName, null); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Host.Send (gameObject, methodName, value); }
		internal virtual void ResetState () { }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				bool was = enabledValue;
				enabledValue = value;
				var b = this as MonoBehaviour;
				// Only the switch to enabled is handled, so setting false never calls OnDisable
				// here, unlike Unity.
				if (!was && value && b != null && b.awoken && gameObject.activeInHierarchy)
					Host.Call (b, "OnEnable", null);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		object waitFor;
		float waitUntil;
		int resumeFrame;

		internal void Step ()
		{
			if (done)
				return;
			if (!owner || !owner.gameObject.activeInHierarchy) {
				done = true;
				return;
			}
			if (waitFor is WaitForSeconds ? Time.time < waitUntil : waitFor is Coroutine ? !((Coroutine)waitFor).done : Time.frameCount < resumeFrame)
				return;
			bool more;
			try {
				more = routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
				more = false;
			}
			done = !more;
			waitFor = more ? routine.Current : null;
			resumeFrame = Time.frameCount + 1;
			if (waitFor is WaitForSeconds)
				waitUntil = Time.time + ((WaitForSeconds)waitFor).seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void ResetState ()
		{
			awoken = started = false;
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			Host.routines.Add (c);
			c.Step ();
			return c;
		}

		public Coroutine StartCoroutine (string methodName) { return StartCoroutine ((IEnumerator)Host.Call (this, methodName, null, false)); }

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in Host.routines.Where (c => c.owner == this))
				c.done = true;
		}

		/// <summary>
		/// Invoke runs as a coroutine here, so StopAllCoroutines also cancels a pending Invoke,
		/// which it does not do in Unity.
		/// </summary>
		public void Invoke (string methodName, float time) { StartCoroutine (InvokeLater (methodName, time)); }

		IEnumerator InvokeLater (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Host.Call (this, methodName, null);
		}

		public static void print (object message) { Debug.Log (message); }
	}
}
