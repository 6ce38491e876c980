// Part of the engine stand-in (see Object.cs): the transform hierarchy and components as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		Transform parentValue;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Setting the parent keeps world position and rotation but leaves localScale as it is, so
		/// lossyScale can change; Unity also adjusts the local scale to keep the world scale.
		/// </summary>
		public Transform parent {
			get { return parentValue; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if ((object)parentValue != null)
					parentValue.children.Remove (this);
				parentValue = value;
				if ((object)value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }
		bool root { get { return (object)parentValue == null; } }
		public Vector3 position { get { return root ? localPosition : parent.TransformPoint (localPosition); } set { localPosition = root ? value : parent.InverseTransformPoint (value); } }
		public Quaternion rotation { get { return root ? localRotation : parent.rotation * localRotation; } set { localRotation = root ? value : Quaternion.Inverse (parent.rotation) * value; } }
		public Vector3 lossyScale { get { return root ? localScale : Vector3.Scale (parent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = Quaternion.Inverse (rotation) * (p - position), s = lossyScale;
			return new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }
		public void Rotate (Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler (eulerAngles); }
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		public Color color = Color.white;
		public int renderQueue = 2000;

		public Material () { }

		public Material (Material source)
		{
			name = source.name;
			color = source.color;
			renderQueue = source.renderQueue;
			floats = new Dictionary<string, float> (source.floats);
		}

		public void SetFloat (string propertyName, float value) { floats [propertyName] = value; }
		public float GetFloat (string propertyName) { float v; return floats.TryGetValue (propertyName, out v) ? v : 0; }
	}

	public class Renderer : Component
	{
		Material ownMaterial;
		public bool enabled = true;
		public Material sharedMaterial;

		// The first read makes this renderer's own copy, as Unity does.
		public Material material {
			get {
				if (ownMaterial == null)
					sharedMaterial = ownMaterial = new Material (sharedMaterial ?? new Material ());
				return ownMaterial;
			}
			set { sharedMaterial = ownMaterial = value; }
		}

		internal override void ResetState () { ownMaterial = null; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextMesh : Component { public string text = ""; }
	public class Light : Behaviour { }
	public class Skybox : Behaviour { public Material material; }
	public class GUITexture : Behaviour { public Color color = new Color (.5f, .5f, .5f, .5f); }
	public class ParticleEmitter : Component { public bool emit; }
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition (Vector3 p) { position = p; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public Ray ScreenPointToRay (Vector3 p)
		{
			float h = Mathf.Tan (fieldOfView * Mathf.Deg2Rad / 2), w = h * Screen.width / Screen.height;
			return new Ray (transform.position, transform.rotation * new Vector3 ((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, 1));
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener { public static float volume = 1; }

	// isPlaying holds from Play for the clip's length (until Stop while looping); no sound is made.
	public class AudioSource : Behaviour
	{
		float startTime, playing;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		/// <summary>
		/// Pitch is ignored here: a clip counts as playing for its full length at any pitch,
		/// whereas in Unity a higher pitch ends it sooner.
		/// </summary>
		public bool isPlaying { get { return !destroyed && clip != null && playing > 0 && (loop || Time.unscaledTime - startTime < playing); } }
		public void Play () { startTime = Time.unscaledTime; playing = clip == null ? 0 : clip.length; }
		public void Stop () { playing = 0; }
	}

	public class AnimationClip : Object { }
	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public AnimationClip clip;

		/// <summary>
		/// An unknown state name creates a new state with speed 1 here, whereas Unity returns null.
		/// </summary>
		public AnimationState this [string stateName] {
			get {
				if (!states.ContainsKey (stateName))
					states [stateName] = new AnimationState ();
				return states [stateName];
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal void WorldBounds (out Vector3 min, out Vector3 max)
		{
			min = Vector3.one * float.MaxValue;
			max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 p = transform.TransformPoint (center + Vector3.Scale (size / 2, new Vector3 ((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
				min = Vector3.Min (min, p);
				max = Vector3.Max (max, p);
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}
}
