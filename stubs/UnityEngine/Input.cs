// Stand-in for the Unity engine: input that the host sets before each frame (keys, the pointer, which is the
// mouse and one touch at once, joystick axes and buttons, connected pads, the phone's tilt).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Backspace = 8, Tab = 9, Return = 13, Escape = 27,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, JoystickButton3 = 333
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		// Host side: what is held now.
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool pointerDown;
		public static Vector2 pointer;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static string[] joysticks = new string[0];
		public static Vector3 acceleration;

		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static bool lastPointer, reset;

		// Called by the host at the start of each frame, after it set this frame's input.
		public static void NextFrame()
		{
			lastKeys = new HashSet<KeyCode>(current);
			lastPointer = currentPointer;
			current = new HashSet<KeyCode>(keys);
			currentPointer = pointerDown;
			reset = false;
		}
		static HashSet<KeyCode> current = new HashSet<KeyCode>();
		static bool currentPointer;

		public static bool GetKey(KeyCode k) { return !reset && current.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return !reset && current.Contains(k) && !lastKeys.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !reset && !current.Contains(k) && lastKeys.Contains(k); }
		public static bool anyKeyDown
		{
			get
			{
				foreach (KeyCode k in current) if (!lastKeys.Contains(k)) return !reset;
				return GetMouseButtonDown(0);
			}
		}

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int b) { return !reset && b == 0 && currentPointer; }
		public static bool GetMouseButtonDown(int b) { return !reset && b == 0 && currentPointer && !lastPointer; }
		public static bool GetMouseButtonUp(int b) { return !reset && b == 0 && !currentPointer && lastPointer; }

		public static int touchCount { get { return !reset && currentPointer ? 1 : 0; } }
		public static Touch GetTouch(int i)
		{
			return new Touch { position = pointer };
		}

		public static float GetAxis(string name)
		{
			float v;
			return !reset && axes.TryGetValue(name, out v) ? v : 0;
		}
		public static bool GetButton(string name) { return !reset && buttons.Contains(name); }
		public static string[] GetJoystickNames() { return joysticks; }

		// Everything reads as released for the rest of this frame.
		public static void ResetInputAxes() { reset = true; }
	}
}
