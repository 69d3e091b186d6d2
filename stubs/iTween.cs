// Small working replacement of the iTween tweening plugin: MoveTo/MoveBy/ScaleTo/ScaleBy/RotateTo really move,
// scale or rotate the object over game time (linear), with looptype pingPong and an oncomplete message.
// Each running tween is an iTween component on its object; a new tween of the same kind replaces the old one.
using System.Collections;
using UnityEngine;
using UnityHost;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	public bool isRunning = true;

	string kind, method;
	Hashtable args;
	Vector3 from, to;
	float duration, elapsed;
	bool forward = true, ready, local;

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", "to", args);
	public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, "move", "to", Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, "move", "by", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", "to", args);
	public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, "scale", "to", Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
	public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, "scale", "by", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", "to", args);
	public static void RotateTo(GameObject target, Vector3 rotation, float time) => Launch(target, "rotate", "to", Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));

	public static void Pause(GameObject target, string type) => ForEach(target, type, t => t.isRunning = false);
	public static void Resume(GameObject target, string type) => ForEach(target, type, t => t.isRunning = true);
	public static void Stop(GameObject target, string type) => ForEach(target, type, t => Destroy(t));

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	static void ForEach(GameObject target, string type, System.Action<iTween> action)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween t && !t.destroyed && type.ToLowerInvariant().StartsWith(t.kind)) action(t);
	}

	static void Launch(GameObject target, string kind, string method, Hashtable args)
	{
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args) lower[((string)e.Key).ToLowerInvariant()] = e.Value;
		// As iTween's ConflictCheck: a tween identical to one still running on the object is dropped, the running one goes on.
		foreach (Component c in target.components)
			if (c is iTween r && !r.destroyed && r.isRunning && r.kind == kind && r.method == method && Same(r.args, lower)) return;
		ForEach(target, kind, t => { t.destroyed = true; target.components.Remove(t); });
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.method = method;
		tween.args = lower;
		// Only time, islocal, looptype, oncomplete and oncompletetarget are acted on. iTween keys
		// such as delay or easetype have no effect here, though they still count in the
		// identical-tween check.
		tween.duration = lower.ContainsKey("time") ? Number(lower["time"]) : 1f;
		tween.local = lower["islocal"] is bool l && l;
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in b) if (!a.ContainsKey(e.Key) || !Equals(a[e.Key], e.Value)) return false;
		return true;
	}

	static float Number(object value) => System.Convert.ToSingle(value);

	float Axis(string key, float otherwise) => args.ContainsKey(key) ? Number(args[key]) : otherwise;

	Vector3 Current
	{
		get
		{
			if (kind == "scale") return transform.localScale;
			if (kind == "rotate") return (local ? transform.localRotation : transform.rotation).eulerAngles;
			return local ? transform.localPosition : transform.position;
		}
	}

	void Begin()
	{
		ready = true;
		from = Current;
		if (method == "by" && kind == "move")
			to = from + Quaternion.Rotate(transform.rotation, new Vector3(Axis("x", 0), Axis("y", 0), Axis("z", 0)));
		else if (method == "by")
			to = Vector3.Scale(from, new Vector3(Axis("x", 1), Axis("y", 1), Axis("z", 1)));
		else
			to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
		if (kind == "rotate")
			to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
	}

	// The shortest way round from one angle to another.
	static float Turn(float start, float end)
	{
		float d = (end - start) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	void Apply(Vector3 value)
	{
		if (kind == "scale") transform.localScale = value;
		else if (kind == "rotate" && local) transform.localRotation = Quaternion.Euler(value);
		else if (kind == "rotate") transform.rotation = Quaternion.Euler(value);
		else if (local) transform.localPosition = value;
		else transform.position = value;
	}

	void Update()
	{
		if (!isRunning || destroyed) return;
		if (!ready) Begin();
		elapsed += Engine.deltaTime;
		float t = duration <= 0 ? 1f : System.Math.Min(elapsed / duration, 1f);
		Apply(forward ? Vector3.Lerp(from, to, t) : Vector3.Lerp(to, from, t));
		if (t < 1f) return;
		// Only a LoopType value turns on ping-pong. A looptype given as a string, which iTween
		// also accepts, ends the tween here.
		if (args["looptype"] is LoopType loop && loop == LoopType.pingPong)
		{
			forward = !forward;
			elapsed -= duration;
		}
		else Destroy(this);
		if (args["oncomplete"] is string message)
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
	}
}
