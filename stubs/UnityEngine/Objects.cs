// Plain stand-in of the Unity engine: objects, components and the scripts' base classes.
// The frame loop, messages, timers, mouse and scenes that drive them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);
		public static T FindObjectOfType<T>() where T : Object => Engine.FindObjectOfType<T>();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keptOnLoad;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { owner = this };
			components.Add(transform);
			Engine.Register(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			Engine.ActiveChanged(this, was);
		}

		[Obsolete("gameObject.SetActiveRecursively() is obsolete. Use GameObject.SetActive(), which is now inherited by children.")]
		public void SetActiveRecursively(bool state)
		{
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() => (T)Add(typeof(T));

		Component Add(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Exists(c => !c.destroyed && required.type.IsInstanceOfType(c)))
					Add(required.type);
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public static GameObject Find(string name) => Engine.Find(name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.FindWithTag(tag);

		/// <summary>
		/// A missing method is silently skipped, whereas Unity's default SendMessage logs an error
		/// when no component receives it.
		/// </summary>
		public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true);
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public T GetComponent<T>() where T : class => owner.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				// Disabling sends no OnDisable here; Unity sends it.
				if (value) Engine.Enabled(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.AddTimer(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddTimer(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelTimers(this);
		/// <summary>
		/// This returns nothing, where Unity returns a Coroutine handle that StopCoroutine can
		/// take.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = new Vector3(1, 1, 1);

		internal Transform parent => parentTransform;

		public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
		public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value; }
		public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }

		public Vector3 position
		{
			get => parent == null ? localPositionValue : parent.TransformPoint(localPositionValue);
			set => localPositionValue = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotationValue : parent.rotation * localRotationValue;
			set => localRotationValue = parent == null ? value : parent.rotation.Inverse * value;
		}

		internal Vector3 lossyScale => parent == null ? localScaleValue : Vector3.Scale(parent.lossyScale, localScaleValue);

		internal Vector3 TransformPoint(Vector3 point) => position + Quaternion.Rotate(rotation, Vector3.Scale(lossyScale, point));

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Rotate(rotation.Inverse, point - position), scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}

		static float Divide(float value, float by) => by == 0 ? 0 : value / by;

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// The host's part: builds the scene's hierarchy (the world position stays, as in Unity).
		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			bool was = gameObject.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
			Engine.ActiveChanged(gameObject, was);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds => new Bounds(transform.position, new Vector3());
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return new Bounds();
				Vector3 half = Vector3.Scale(transform.lossyScale, new Vector3(size.x / 2, size.y / 2, size.z / 2));
				Quaternion r = transform.rotation;
				Vector3 ax = Quaternion.Rotate(r, new Vector3(half.x, 0, 0)), ay = Quaternion.Rotate(r, new Vector3(0, half.y, 0)), az = Quaternion.Rotate(r, new Vector3(0, 0, half.z));
				Vector3 extents = new Vector3(
					Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
					Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(transform.TransformPoint(center), extents);
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Animator : Behaviour
	{
		internal string state;
		/// <summary>
		/// Play only records the state's name; layer and normalized time are ignored and no
		/// animation runs, unlike Unity's Animator.
		/// </summary>
		public void Play(string stateName) => state = stateName;
		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	// No sound device: it keeps whether it plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		internal bool playing;
		public void Play() => playing = true;
		public void Stop() => playing = false;
	}

	public class Camera : Behaviour
	{
		// Orthographic, size 5, on a 1280 x 720 screen: 72 pixels a unit, the screen's middle on the camera.
		internal const float Width = 1280, Height = 720, PixelsPerUnit = 72;

		public static Camera main
		{
			get
			{
				foreach (GameObject camera in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (camera.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// The camera's rotation is ignored, so (712, 360) is always one unit right of the
			// camera; Unity maps through the camera's real transform and projection.
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x - Width / 2) / PixelsPerUnit, at.y + (position.y - Height / 2) / PixelsPerUnit, at.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3((position.x - at.x) * PixelsPerUnit + Width / 2, (position.y - at.y) * PixelsPerUnit + Height / 2, position.z - at.z);
		}
	}
}
