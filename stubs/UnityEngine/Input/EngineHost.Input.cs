// Stand-in driver (the engine's part), input side: sets the input that the next frame sees.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>The key is down in the coming frame and released (up) in the frame after.</summary>
		public static void PressKey(KeyCode key) { Input.Press(key); }
		/// <summary>Holds or releases a key (or joystick button) from the coming frame on.</summary>
		public static void HoldKey(KeyCode key, bool held) { Input.Hold(key, held); }
		/// <summary>The axis reads this value from the coming frame on (0 to let go).</summary>
		public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
		/// <summary>Holds or releases a named button (Input.GetButtonDown) from the coming frame on.</summary>
		public static void SetButton(string name, bool held) { Input.Hold(name, held); }
		/// <summary>Holds or releases a mouse button (0 is the left one) from the coming frame on.</summary>
		public static void SetMouseButton(int button, bool held) { Input.Hold(KeyCode.Mouse0 + button, held); }
		/// <summary>Moves the mouse there from the coming frame on.</summary>
		public static void MoveMouse(Vector2 at) { Input.SetMousePosition(at); }
		/// <summary>Moves the mouse there; button 0 goes down in the coming frame and up in the frame after.</summary>
		public static void ClickMouse(Vector2 at)
		{
			Input.SetMousePosition(at);
			Input.Press(KeyCode.Mouse0);
		}

		// This part's share of Reset(): input, trigger contacts, quality level.
		static partial void OnReset()
		{
			Input.Clear();
			Physics.Clear();
			QualitySettings.SetQualityLevel(QualitySettings.DefaultLevel);
		}
	}
}
