// Stand-in for the on-screen touch controls (an outside UI component): a stick and a swipe area that report a held pointer's drag through events.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TouchControls
{
	/// <summary>
	/// A control on a screen-space canvas: its rect is its RectTransform's, whose position is the
	/// pivot's screen point. The pointer is the mouse (button 0 and position); a press inside the
	/// rect holds the control until the button comes up.
	/// </summary>
	public abstract class TouchControl : MonoBehaviour
	{
		bool _held;

		void Update()
		{
			Vector2 pointer = Input.mousePosition;
			RectTransform rect = (RectTransform)transform;
			if (Input.GetMouseButtonDown(0) && Mathf.Abs(pointer.x - Centre.x) <= rect.sizeDelta.x / 2f && Mathf.Abs(pointer.y - Centre.y) <= rect.sizeDelta.y / 2f)
			{
				_held = true;
				Press(pointer);
			}
			if (_held && Input.GetMouseButton(0))
				Drag(pointer);
			else if (_held)
			{
				_held = false;
				Release(pointer);
			}
		}

		/// <summary>The rect's centre on screen.</summary>
		protected Vector2 Centre
		{
			get
			{
				RectTransform rect = (RectTransform)transform;
				return new Vector2(rect.position.x + (0.5f - rect.pivot.x) * rect.sizeDelta.x, rect.position.y + (0.5f - rect.pivot.y) * rect.sizeDelta.y);
			}
		}

		protected virtual void Press(Vector2 pointer) { }
		/// <summary>Each frame while held, the press's frame included.</summary>
		protected abstract void Drag(Vector2 pointer);
		protected abstract void Release(Vector2 pointer);
	}

	/// <summary>
	/// A stick: while held, the pointer's offset from the centre over the radius (half the rect's
	/// width), at most 1 long, and true; on release zero and false.
	/// </summary>
	public class TouchStick : TouchControl
	{
		[Serializable] public class StickEvent : UnityEvent<Vector2, bool> { }

		[SerializeField] StickEvent _onStick = new StickEvent();

		public StickEvent onStick { get { return _onStick; } }

		protected override void Drag(Vector2 pointer)
		{
			float radius = ((RectTransform)transform).sizeDelta.x / 2f;
			_onStick.Invoke(Vector3.ClampMagnitude(new Vector2((pointer.x - Centre.x) / radius, (pointer.y - Centre.y) / radius), 1f), true);
		}

		protected override void Release(Vector2 pointer) { _onStick.Invoke(Vector2.zero, false); }
	}

	/// <summary>
	/// A swipe area: while held, the pointer's position and its move since the last frame; on
	/// release the position and no move.
	/// </summary>
	public class TouchSwipe : TouchControl
	{
		[Serializable] public class SwipeEvent : UnityEvent<Vector2, Vector2> { }

		[SerializeField] SwipeEvent _onSwipe = new SwipeEvent();
		Vector2 _last;

		public SwipeEvent onSwipe { get { return _onSwipe; } }

		protected override void Press(Vector2 pointer) { _last = pointer; }

		protected override void Drag(Vector2 pointer)
		{
			_onSwipe.Invoke(pointer, new Vector2(pointer.x - _last.x, pointer.y - _last.y));
			_last = pointer;
		}

		protected override void Release(Vector2 pointer) { _onSwipe.Invoke(pointer, Vector2.zero); }
	}
}
