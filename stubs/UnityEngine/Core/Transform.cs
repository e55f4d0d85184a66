// Stand-in for the game engine's Transform and RectTransform: the parent/child tree with local and world pose.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		// ---- local pose ----

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		// ---- world pose ----

		public Vector3 position
		{
			get { return parentT != null ? parentT.TransformPoint(m_LocalPosition) : m_LocalPosition; }
			set { m_LocalPosition = parentT != null ? parentT.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentT != null ? parentT.rotation * m_LocalRotation : m_LocalRotation; }
			set { m_LocalRotation = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation between levels. Unity's
		/// lossyScale takes parent rotations into account, so a parent scaled (2, 1, 1) over a
		/// child turned 90 degrees about Z gives (1, 2, 1) there but (2, 1, 1) here.
		/// </summary>
		public Vector3 lossyScale { get { return parentT != null ? Vector3.Scale(parentT.lossyScale, m_LocalScale) : m_LocalScale; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return parentT != null ? parentT.TransformPoint(w) : w;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(m_LocalRotation) * ((parentT != null ? parentT.InverseTransformPoint(p) : p) - m_LocalPosition);
			return new Vector3(Div(l.x, m_LocalScale.x), Div(l.y, m_LocalScale.y), Div(l.z, m_LocalScale.z));
		}

		static float Div(float a, float b) { return b != 0f ? a / b : 0f; }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}

		/// <summary>Turns about a world axis through point, moving the position and the rotation.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// ---- hierarchy ----

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentT != null) t = t.parentT;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }

		/// <summary>Appends this as the new parent's last child; keeps the world pose unless told not to.</summary>
		public void SetParent(Transform p, bool worldPositionStays) { SetParent(p, worldPositionStays, true); }

		internal void SetParent(Transform p, bool worldPositionStays, bool refresh)
		{
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			GameObject oldRoot = root.go;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			else go.sceneData = oldRoot.sceneData;
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (refresh) EngineHost.RefreshTree(go);
		}

		/// <summary>
		/// A transform without a parent gives 0 here, while Unity gives its index among the scene's
		/// root objects.
		/// </summary>
		public int GetSiblingIndex() { return parentT != null ? parentT.children.IndexOf(this) : 0; }

		/// <summary>
		/// Without a parent this does nothing here, while Unity reorders the scene's root objects.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			if (parentT == null) return;
			List<Transform> list = parentT.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		// ---- stand-in internals ----

		internal virtual void CopyPose(Transform src)
		{
			m_LocalPosition = src.m_LocalPosition;
			m_LocalRotation = src.m_LocalRotation;
			m_LocalScale = src.m_LocalScale;
		}

		/// <summary>AddComponent of a Transform type: a plain Transform becomes a RectTransform in place.</summary>
		internal Transform ReplaceWith(Type type)
		{
			Transform t = (Transform)EngineHost.NewComponent(go, type);
			t.CopyPose(this);
			t.parentT = parentT;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = t;
			foreach (Transform c in children) { c.parentT = t; t.children.Add(c); }
			children.Clear();
			go.components[0] = t;
			destroyed = true;
			return t;
		}
	}

	/// <summary>A UI transform: anchoredPosition(3D) is the local position here.</summary>
	public class RectTransform : Transform
	{
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		/// <summary>
		/// This stub has no anchors, so this is always the local x and y. Unity measures
		/// anchoredPosition from the anchor reference point instead.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

		internal override void CopyPose(Transform src)
		{
			base.CopyPose(src);
			RectTransform r = src as RectTransform;
			if (r == null) return;
			m_SizeDelta = r.m_SizeDelta;
			m_Pivot = r.m_Pivot;
		}
	}
}
