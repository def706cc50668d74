// A stand-in for the Unity engine, not the engine: box colliders that do not turn, rays, triggers,
// bodies that move by their velocity, and an agent that walks straight to its destination (there is
// no navigation mesh).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual Vector3 extents => Vector3.zero;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 extents => size * 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;

		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);

		/// <summary>The nearest collider on a layer in the mask that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			var dir = direction.normalized;
			foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				var normal = Vector3.zero;
				for (int axis = 0; axis < 3; axis++)
				{
					float min = c.transform.position[axis] - c.extents[axis], max = c.transform.position[axis] + c.extents[axis];
					if (dir[axis] == 0)
					{
						if (origin[axis] < min || origin[axis] > max)
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (min - origin[axis]) / dir[axis], t2 = (max - origin[axis]) / dir[axis];
					if (Math.Min(t1, t2) > near)
						normal = new Vector3(axis == 0 ? -Math.Sign(dir.x) : 0, axis == 1 ? -Math.Sign(dir.y) : 0, axis == 2 ? -Math.Sign(dir.z) : 0);
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A ray that starts inside a collider does not hit it.
				if (near >= 0 && near <= far && near <= maxDistance && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, point = origin + dir * near, normal = normal, distance = near };
			}
			return hitInfo.collider != null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			for (int axis = 0; axis < 3; axis++)
				if (Math.Abs(a.transform.position[axis] - b.transform.position[axis]) > a.extents[axis] + b.extents[axis])
					return false;
			return true;
		}

		/// <summary>One fixed step: bodies move, and triggers that begin to overlap tell both sides.</summary>
		internal static void Simulate()
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			var all = Object.FindObjectsOfType<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
					{
						now.Add((all[i], all[j]));
						if (!touching.Contains((all[i], all[j])))
						{
							all[i].gameObject.Receive("OnTriggerEnter", all[j]);
							all[j].gameObject.Receive("OnTriggerEnter", all[i]);
						}
					}
			touching = now;
		}
	}

	/// <summary>Walks straight to its destination, stopping at stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		internal override void Tick()
		{
			if (destination == null || !enabled)
				return;
			var way = destination.Value - transform.position;
			float step = Math.Min(speed * Time.deltaTime, way.magnitude - stoppingDistance);
			if (step > 0)
				transform.position += way.normalized * step;
		}
	}
}
