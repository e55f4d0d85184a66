// Stand-in for the game engine's ScrollRect, layout groups and RectOffset: values only, no layout is computed.
using System;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		// Only top and bottom are read by the scripts.
		[SerializeField] int _top, _bottom;

		public RectOffset() { }
		/// <summary>
		/// This stub keeps only top and bottom and ignores left and right, which Unity stores as
		/// well.
		/// </summary>
		public RectOffset(int left, int right, int top, int bottom) { _top = top; _bottom = bottom; }

		public int top { get { return _top; } set { _top = value; } }
		public int bottom { get { return _bottom; } set { _bottom = value; } }
	}
}

namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		/// <summary>
		/// This stub only stores the value as given, while Unity works it out from the content's
		/// position within the view.
		/// </summary>
		[SerializeField] float _verticalNormalizedPosition = 1f;

		/// <summary>0 bottom .. 1 top.</summary>
		public float verticalNormalizedPosition { get { return _verticalNormalizedPosition; } set { _verticalNormalizedPosition = value; } }
	}

	public abstract class LayoutGroup : MonoBehaviour
	{
		[SerializeField] RectOffset _padding = new RectOffset();

		public RectOffset padding { get { return _padding; } set { _padding = value; } }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] float _spacing;

		public float spacing { get { return _spacing; } set { _spacing = value; } }
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] Vector2 _spacing;
		[SerializeField] int _constraintCount = 2;

		public Vector2 spacing { get { return _spacing; } set { _spacing = value; } }
		public int constraintCount { get { return _constraintCount; } set { _constraintCount = Math.Max(1, value); } }
	}
}
