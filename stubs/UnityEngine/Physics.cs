// Stand-in for the Unity engine's physics, camera and input (not the engine): colliders are
// axis-aligned boxes, with no rigid bodies; only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual Vector3 Size => Vector3.zero;
		internal Vector3 Centre => transform.position + Vector3.Scale(center, transform.lossyScale);
		internal Vector3 Extents => Vector3.Scale(Size, transform.lossyScale) / 2;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size => size;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 Size => new Vector3(2 * radius, height, 2 * radius);

		// Speed in units per second, on the ground plane only.
		public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Transform transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders() => Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

		// The nearest box in the mask, triggers included; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Vector3 low = c.Centre - c.Extents, high = c.Centre + c.Extents;
				float near = 0, far = float.MaxValue;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++)
				{
					inside &= origin[axis] >= low[axis] && origin[axis] <= high[axis];
					if (Math.Abs(d[axis]) < 1e-9f)
					{
						if (origin[axis] < low[axis] || origin[axis] > high[axis])
							far = -1;
						continue;
					}
					float t1 = (low[axis] - origin[axis]) / d[axis], t2 = (high[axis] - origin[axis]) / d[axis];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near <= hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, transform = c.transform };
			}
			return hitInfo.transform != null;
		}

		// Enter on the first frame that a pair with a trigger overlaps, Stay on each later one, to the
		// scripts of both objects.
		internal static void SendTriggerEvents()
		{
			Collider[] live = Colliders().ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
					if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && Overlap(live[i], live[j]))
						now.Add((live[i], live[j]));
			foreach ((Collider a, Collider b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				a.gameObject.GetComponents<MonoBehaviour>().ToList().ForEach(s => s.Send(message, b));
				b.gameObject.GetComponents<MonoBehaviour>().ToList().ForEach(s => s.Send(message, a));
			}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 distance = a.Centre - b.Centre, reach = a.Extents + b.Extents;
			return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z;
		}
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "MouseDetection" };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// A perspective of fieldOfView (vertical) over an 800 x 600 screen.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float perPixel = (float)Math.Tan(fieldOfView * Math.PI / 360) / 300;
			return new Ray(transform.position, transform.rotation * new Vector3((position.x - 400) * perPixel, (position.y - 300) * perPixel, 1));
		}
	}

	public enum KeyCode { W }

	/// <summary>The host sets the mouse, the left button, the keys down this frame and the axes.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool leftButton;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButton(int button) => button == 0 && leftButton;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}
}
