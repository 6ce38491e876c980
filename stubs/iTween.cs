// Stand-in for iTween, the tween plug-in: only Hash, RotateTo and ScaleTo, written from their callers.
// The value really moves to its target over "time" after "delay", linear or with the easeInCubic and
// easeOutCubic transitions that the callers name; a tween that starts stops the earlier ones of its kind.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scaling;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void RotateTo (GameObject target, Hashtable args) { Begin (target, args, false); }

	public static void ScaleTo (GameObject target, Hashtable args) { Begin (target, args, true); }

	static void Begin (GameObject target, Hashtable args, bool scaling)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.scaling = scaling;
		tween.StartCoroutine (tween.Run (args));
	}

	static float Get (Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey (key) ? System.Convert.ToSingle (args [key]) : defaultValue;
	}

	IEnumerator Run (Hashtable args)
	{
		float time = Get (args, "time", 1f);
		yield return new WaitForSeconds (Get (args, "delay", 0f));
		foreach (iTween other in GetComponents<iTween> ()) {
			if (other == this)
				break;
			if (other.scaling == scaling) {
				other.StopAllCoroutines ();
				Destroy (other);
			}
		}
		bool local = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		Vector3 from = scaling ? transform.localScale : local ? transform.localEulerAngles : transform.eulerAngles;
		Vector3 to = scaling ? (Vector3)args ["scale"] : new Vector3 (Get (args, "x", from.x), Get (args, "y", from.y), Get (args, "z", from.z));
		string transition = args ["transition"] as string;
		float start = Time.time;
		while (true) {
			float t = time > 0f ? Mathf.Clamp01 ((Time.time - start) / time) : 1f;
			float e = transition == "easeInCubic" ? t * t * t : transition == "easeOutCubic" ? 1f - (1f - t) * (1f - t) * (1f - t) : t;
			Vector3 angles = new Vector3 (Mathf.LerpAngle (from.x, to.x, e), Mathf.LerpAngle (from.y, to.y, e), Mathf.LerpAngle (from.z, to.z, e));
			if (scaling)
				transform.localScale = Vector3.Lerp (from, to, e);
			else if (local)
				transform.localEulerAngles = angles;
			else
				transform.eulerAngles = angles;
			if (t >= 1f)
				break;
			yield return null;
		}
		Destroy (this);
	}
}
