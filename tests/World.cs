using System;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part for the tests: each test starts from an empty world with a main camera,
// builds just the objects its scripts reach, and plays the job through frames, the mouse and messages.
public abstract class World
{
	int far;

	protected World()
	{
		Engine.Reset();
		// Nulls GameManager's private static instance so a manager from an earlier test does not
		// carry over into this one.
		typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		RemoteTuningVariables.testBool = false;
		// Keeps the main camera through a scene load.
		UnityEngine.Object.DontDestroyOnLoad(Engine.MainCamera().gameObject);
	}

	protected static GameManager Game => GameManager.Instance;

	protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.SetParent(parent.transform);
		o.transform.position = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	// An object the mouse and the bounds tests can reach (a 1 x 1 BoxCollider).
	protected static GameObject Box(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject o = Obj(name, parent, x, y, active);
		o.AddComponent<BoxCollider>();
		return o;
	}

	// Children named "0", "1", ... each a Box at its own place along x.
	protected static GameObject[] Kids(GameObject parent, int count, float x = 0, float y = 0, float dx = 2f, bool active = true)
	{
		GameObject[] kids = new GameObject[count];
		for (int i = 0; i < count; i++) kids[i] = Box(i.ToString(), parent, x + dx * i, y, active);
		return kids;
	}

	// A script on a new Box, each of its GameObject fields not yet set given an object of its own, far from the play area,
	// with the parts the scripts ask of scene objects (sprite, renderer, sound, animator, collider); a field object's
	// pulse (ScaleTo) stays off until the game turns it on.
	protected T Script<T>(string name, float x = 0, float y = 0, GameObject on = null) where T : MonoBehaviour, new()
	{
		GameObject o = on ?? Box(name, null, x, y);
		Parts(o);
		T script = o.AddComponent<T>();
		// Non-public fields count too; a field that already holds an object is left as it is.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if (f.FieldType == typeof(GameObject) && f.GetValue(script) == null)
			{
				// Each unset field gets its own spot far from the play area, 10 apart in x: with
				// far at 0, 1 and 2 the objects sit at 1000, 1010 and 1020, y 1000.
				GameObject part = Parts(Box(f.Name, null, 1000 + 10 * far++, 1000));
				part.GetComponent<ScaleTo>().enabled = false;
				f.SetValue(script, part);
			}
		return script;
	}

	protected static GameObject Parts(GameObject o)
	{
		// Each part is added only when missing, so Parts can run again on an object that already
		// has them without doubling components.
		if (o.GetComponent<BoxCollider>() == null) o.AddComponent<BoxCollider>();
		if (o.GetComponent<tk2dSprite>() == null) o.AddComponent<tk2dSprite>();
		if (o.GetComponent<MeshRenderer>() == null) o.AddComponent<MeshRenderer>();
		if (o.GetComponent<AudioSource>() == null) Engine.Build(() => o.AddComponent<AudioSource>().playOnAwake = false);
		if (o.GetComponent<Animator>() == null) o.AddComponent<Animator>();
		if (o.GetComponent<ScaleTo>() == null) o.AddComponent<ScaleTo>();
		return o;
	}

	// Press on a tool, rest `frames` frames over each point in turn, let go.
	protected static void Hold(GameObject tool, int frames, params Vector3[] points)
	{
		Engine.Press(tool.transform.position);
		foreach (Vector3 p in points) { Engine.Move(p); Engine.Frame(frames); }
		Engine.Release();
		// One more frame after letting go so the release is handled before the test checks.
		Engine.Frame();
	}

	protected static Vector3 P(float x, float y, float z = 0) => new Vector3(x, y, z);

	protected static float Alpha(GameObject o) => o.GetComponent<tk2dSprite>().color.a;

	protected static void SetAlpha(GameObject o, float a) => o.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, a);

	protected static GameObject Place(GameObject o, float x, float y, bool active)
	{
		o.transform.position = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	// A Box child at its parent's place.
	protected static GameObject Child(GameObject parent, string name) =>
		Box(name, parent, parent.transform.position.x, parent.transform.position.y);

	// Kids 3 apart, each with the parts of a scene object.
	protected static GameObject[] Wounds(GameObject parent, int count, float x, float y)
	{
		// For count 3 at x 5 the kids sit at 5, 8 and 11.
		GameObject[] kids = Kids(parent, count, x, y, 3);
		foreach (GameObject k in kids) Parts(k);
		return kids;
	}

	/// <summary>
	/// A name with no such field gives a null FieldInfo and throws.
	/// </summary>
	protected static T Field<T>(object script, string name) =>
		(T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);

	protected static void Set(object script, string name, object value) =>
		script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

	protected static void Click(GameObject target, string handler, object argument = null)
	{
		// With no argument the handler is called without a parameter.
		if (argument == null) target.SendMessage(handler); else target.SendMessage(handler, argument);
		Engine.Frame();
	}

	protected static void NoErrors() => Assert.Empty(Engine.errors);
}
