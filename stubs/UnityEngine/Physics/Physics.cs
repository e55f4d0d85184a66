// Stand-in for the game engine's Physics: ray, sphere and overlap queries against collider boxes, and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		/// <summary>A sphere swept along the ray: the ray against each box grown by the radius. The point is on the box.</summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		/// <summary>Live colliders whose box meets the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
			QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Collider.Live())
			{
				if (!Passes(c, layerMask, queryTriggerInteraction)) continue;
				Vector3 min, max;
				c.GetBox(out min, out max);
				Vector3 nearest = Vector3.Min(Vector3.Max(position, min), max);
				if ((nearest - position).sqrMagnitude <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}

		// UseGlobal hits triggers, as the engine does by default.
		static bool Passes(Collider c, int layerMask, QueryTriggerInteraction q)
		{
			if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
			return !c.isTrigger || q != QueryTriggerInteraction.Ignore;
		}

		// Nearest entry of the ray into a live box grown by radius; boxes that already hold the start are skipped, like the engine.
		static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			float best = maxDistance;
			bool any = false;
			Vector3 grow = new Vector3(radius, radius, radius);
			foreach (Collider c in Collider.Live())
			{
				if (!Passes(c, layerMask, q)) continue;
				Vector3 min, max;
				c.GetBox(out min, out max);
				float t; int axis;
				if (!Enter(origin, dir, min - grow, max + grow, out t, out axis) || t > best) continue;
				Vector3 normal = Vector3.zero;
				normal[axis] = dir[axis] > 0f ? -1f : 1f;
				best = t;
				any = true;
				hitInfo = new RaycastHit { distance = t, normal = normal, point = origin + dir * t - normal * radius, collider = c };
			}
			return any;
		}

		// Slab test: distance t >= 0 where the ray enters the box and the axis of the face it enters through.
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out int axis)
		{
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			t = 0f; axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tNear) { tNear = t1; axis = i; }
				if (t2 < tFar) tFar = t2;
				if (tNear > tFar) return false;
			}
			if (tNear < 0f) return false;
			t = tNear;
			return true;
		}

		// Trigger contacts (trigger, other) found by the previous step, in the order found.
		static List<KeyValuePair<Collider, Collider>> _contacts = new List<KeyValuePair<Collider, Collider>>();

		/// <summary>One fixed step: OnTriggerEnter/Stay/Exit(Collider other) to both objects of each contact, where a
		/// contact is a non-trigger collider whose transform position is inside a trigger's box. A contact whose
		/// collider was destroyed, disabled or deactivated ends without a message.</summary>
		internal static void Step()
		{
			List<Collider> live = Collider.Live();
			var now = new List<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in live)
			{
				if (!trigger.isTrigger) continue;
				Vector3 min, max;
				trigger.GetBox(out min, out max);
				foreach (Collider other in live)
				{
					if (other.isTrigger || other.gameObject == trigger.gameObject) continue;
					Vector3 p = other.transform.position;
					if (p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z)
						now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
				}
			}
			List<KeyValuePair<Collider, Collider>> before = _contacts;
			_contacts = now;
			foreach (var pair in before)
				if (!Has(now, pair) && pair.Key.IsLive && pair.Value.IsLive) Send(pair, "OnTriggerExit");
			foreach (var pair in now)
				Send(pair, Has(before, pair) ? "OnTriggerStay" : "OnTriggerEnter");
		}

		static bool Has(List<KeyValuePair<Collider, Collider>> list, KeyValuePair<Collider, Collider> pair)
		{
			return list.Exists(x => ReferenceEquals(x.Key, pair.Key) && ReferenceEquals(x.Value, pair.Value));
		}

		static void Send(KeyValuePair<Collider, Collider> pair, string message)
		{
			pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
			pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Clear() { _contacts.Clear(); }
	}
}
