// Stand-in for the game engine's Input: keys, mouse buttons, named buttons and axes, set for a frame by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Keys are KeyCode values (mouse button b is KeyCode.Mouse0 + b); named buttons are strings.
		static readonly HashSet<object> _held = new HashSet<object>(), _down = new HashSet<object>(), _up = new HashSet<object>();
		static readonly HashSet<object> _releaseNext = new HashSet<object>();
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		static readonly List<Action> _pending = new List<Action>();
		static Vector3 _mousePosition;
		static bool _reset;

		public static bool GetKey(KeyCode key) { return !_reset && _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return !_reset && _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !_reset && _up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool GetButtonDown(string name) { return !_reset && _down.Contains(name); }
		/// <summary>The value held for the axis (no smoothing); 0 if none was set.</summary>
		public static float GetAxis(string name) { float v; return !_reset && _axes.TryGetValue(name, out v) ? v : 0f; }
		public static Vector3 mousePosition { get { return _mousePosition; } }

		/// <summary>Every key, button and axis reads as released / zero for the rest of this frame.</summary>
		public static void ResetInputAxes() { _reset = true; }

		// Changes asked between frames take effect when the next frame begins.
		internal static void Queue(Action change) { _pending.Add(change); }

		internal static void Press(object key) { Queue(() => { if (_held.Add(key)) _down.Add(key); _releaseNext.Add(key); }); }
		internal static void Hold(object key, bool held)
		{
			Queue(() =>
			{
				_releaseNext.Remove(key);
				if (held) { if (_held.Add(key)) _down.Add(key); }
				else if (_held.Remove(key)) _up.Add(key);
			});
		}
		internal static void SetAxis(string name, float value) { Queue(() => _axes[name] = value); }
		internal static void SetMousePosition(Vector3 p) { Queue(() => _mousePosition = p); }

		internal static void BeginFrame()
		{
			// Presses from the previous frame are released now.
			foreach (object k in _releaseNext)
				if (_held.Remove(k)) _up.Add(k);
			_releaseNext.Clear();
			Action[] changes = _pending.ToArray();
			_pending.Clear();
			foreach (Action a in changes) a();
		}

		internal static void EndFrame()
		{
			_down.Clear();
			_up.Clear();
			_reset = false;
		}

		internal static void Clear()
		{
			_held.Clear(); _down.Clear(); _up.Clear(); _releaseNext.Clear(); _axes.Clear(); _pending.Clear();
			_mousePosition = Vector3.zero;
			_reset = false;
		}
	}
}
