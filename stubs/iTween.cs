// Stand-in for iTween (outside code): a small tween engine for the calls these scripts make. A tween is
// a component on its object, so it waits while the object is inactive; easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutBack, easeInOutBack }

	string kind;
	Hashtable args;
	float elapsed;
	Func<Action<float>> begin;
	Action<float> step;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		// An odd count drops the unpaired last item here, while iTween logs an error and returns
		// null.
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i].ToString().ToLowerInvariant()] = pairs[i + 1];
		return h;
	}

	static float Number(Hashtable h, string key, float otherwise) => h.ContainsKey(key) ? Convert.ToSingle(h[key]) : otherwise;
	static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;

	/// <summary>
	/// A path is followed in straight segments here, where iTween moves through its points on a
	/// curved spline.
	/// </summary>
	static Vector3 Along(Vector3[] path, float p)
	{
		if (path.Length == 1) return path[0];
		float s = p * (path.Length - 1);
		int i = Math.Min((int)s, path.Length - 2);
		return Lerp(path[i], path[i + 1], s - i);
	}

	// Start values are read when the delay is over; a new tween of the same kind replaces the running one.
	static void Launch(GameObject target, string kind, Hashtable h, Func<Action<float>> begin)
	{
		foreach (var t in target.GetComponents<iTween>()) if (t.kind == kind) target.Remove(t);
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = h;
		tween.begin = begin;
	}

	public static void MoveTo(GameObject target, Hashtable h)
	{
		var tr = target.transform;
		Launch(target, "move", h, () =>
		{
			if (h["path"] is Vector3[] path) return p => tr.position = Along(path, p);
			bool local = h["islocal"] is true;
			Vector3 from = local ? tr.localPosition : tr.position;
			Vector3 to = h["position"] is Vector3 v ? v : new Vector3(Number(h, "x", from.x), Number(h, "y", from.y), Number(h, "z", from.z));
			return p => { if (local) tr.localPosition = Lerp(from, to, p); else tr.position = Lerp(from, to, p); };
		});
	}

	public static void RotateTo(GameObject target, Hashtable h)
	{
		var tr = target.transform;
		Launch(target, "rotate", h, () =>
		{
			Vector3 from = tr.rotation.eulerAngles, to = ((Quaternion)h["rotation"]).eulerAngles;
			return p => tr.rotation.eulerAngles = Lerp(from, to, p);
		});
	}

	public static void ScaleTo(GameObject target, Hashtable h)
	{
		var tr = target.transform;
		Launch(target, "scale", h, () =>
		{
			Vector3 from = tr.localScale, to = (Vector3)h["scale"];
			return p => tr.localScale = Lerp(from, to, p);
		});
	}

	public static void ColorTo(GameObject target, Hashtable h)
	{
		var material = target.GetComponent<Renderer>().material;
		Launch(target, "color", h, () =>
		{
			Color from = material.color, to = (Color)h["color"];
			return p => material.color = Color.Lerp(from, to, p);
		});
	}

	public static void PunchScale(GameObject target, Hashtable h)
	{
		var tr = target.transform;
		Launch(target, "punchscale", h, () =>
		{
			Vector3 from = tr.localScale, amount = new Vector3(Number(h, "x", 0), Number(h, "y", 0), Number(h, "z", 0));
			return p => tr.localScale = from + amount * (MathF.Sin(p * MathF.PI * 4) * (1 - p));
		});
	}

	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>()) target.Remove(t);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number(args, "delay", 0), time = Number(args, "time", 1);
		if (elapsed < delay) return;
		step ??= begin();
		// Progress is plain elapsed time: the easetype argument, which iTween uses to shape the
		// curve, is never read.
		float p = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		step(p);
		if (p < 1) return;
		gameObject.Remove(this);
		if (args["oncomplete"] is string method) ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage(method);
	}
}
