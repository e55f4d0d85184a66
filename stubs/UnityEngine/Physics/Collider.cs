// Stand-in for the game engine's Collider and BoxCollider: axis-aligned boxes (no rotation), scaled by the transform.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A collider; the base shape is a unit box at the transform (BoxCollider gives center and size).</summary>
	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();

		[SerializeField] bool _enabled = true;
		[SerializeField] bool _isTrigger;

		public Collider() { all.Add(this); }

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }

		/// <summary>Enabled, alive and on an object active in the hierarchy.</summary>
		internal bool IsLive { get { return this && _enabled && gameObject.activeInHierarchy; } }

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		/// <summary>World box: position + center scaled, size scaled by the transform's world scale.</summary>
		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(LocalCenter, s);
			Vector3 h = Vector3.Scale(LocalSize, s) * 0.5f;
			h = new Vector3(System.Math.Abs(h.x), System.Math.Abs(h.y), System.Math.Abs(h.z));
			min = c - h;
			max = c + h;
		}

		/// <summary>Live colliders in creation order; forgets destroyed ones.</summary>
		internal static List<Collider> Live()
		{
			all.RemoveAll(c => !c);
			return all.FindAll(c => c.IsLive);
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 _center = Vector3.zero;
		[SerializeField] Vector3 _size = Vector3.one;

		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 size { get { return _size; } set { _size = value; } }

		internal override Vector3 LocalCenter { get { return _center; } }
		internal override Vector3 LocalSize { get { return _size; } }
	}
}
