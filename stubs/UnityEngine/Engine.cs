// Stand-in for the Unity engine (not the engine): objects, components, transforms, the frame loop and
// scenes, with only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			clone.transform.localScale = source.transform.localScale;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
				clone.Attach(component.Clone());
			return clone;
		}

		public static void Destroy(Object target) => Engine.toDestroy.Add(target);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Matches the whole name only; Unity also accepts a path of names joined by '/'.
		/// </summary>
		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Clone()
		{
			Component clone = (Component)MemberwiseClone();
			clone.awake = clone.started = false;
			return clone;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		// Messages go by name, to private methods too.
		internal void Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		public void DetachChildren() => children.ToList().ForEach(c => c.parent = null);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
	}

	/// <summary>The host's side: the scenes by name and the frame loop.</summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string pendingLevel;

		internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);
		static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>An object kept out of the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			objects.Remove(prefab);
			return prefab;
		}

		public static void Frame()
		{
			// Every frame lasts a fixed sixtieth of a second times timeScale; Unity measures the
			// real time between frames.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			// Awake comes at the start of the next frame, for scripts active by then; Unity sends
			// it as soon as the component is added to an active object.
			foreach (MonoBehaviour script in Scripts().Where(s => !s.awake))
			{
				script.awake = true;
				script.Send("Awake");
			}
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started && s.enabled))
			{
				script.started = true;
				script.Send("Start");
			}
			foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled))
				script.Send("Update");
			foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled))
				script.Send("LateUpdate");
			// No physics step while time is frozen.
			if (Time.timeScale > 0)
				Physics.SendTriggerEvents();
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.behaviour != null)
					due.behaviour.Send(due.method);
			}
			toDestroy.ForEach(Remove);
			toDestroy.Clear();
			Input.keysDown.Clear();
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		/// <summary>Replaces the scene: every object is destroyed and pending Invokes dropped.</summary>
		public static void Load(string name)
		{
			pendingLevel = null;
			objects.ToList().ForEach(Remove);
			invokes.Clear();
			Application.loadedLevelName = name;
			Console.WriteLine("scene: " + name);
			if (scenes.TryGetValue(name, out Action build))
				build();
			else
				Console.WriteLine("no scene is registered as " + name);
		}

		static void Remove(Object target)
		{
			target.destroyed = true;
			if (target is Component component)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			// An asset such as a material is only marked destroyed.
			if (!(target is GameObject gameObject))
				return;
			objects.Remove(gameObject);
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			gameObject.components.ForEach(c => c.destroyed = true);
			gameObject.transform.children.ToList().ForEach(c => Remove(c.gameObject));
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// Draws nothing; Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
