// Stands in for Unity's Input: key and axis state set by the host; a press or release shows as Down/Up until the frame ends.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, Delete = 127, J = 106, K = 107, L = 108 }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

		/// <summary>Host: presses or releases a key; GetKeyDown/GetKeyUp answer true until the end of the next frame.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			else if (!pressed && held.Remove(key)) up.Add(key);
		}

		/// <summary>Host: sets an axis value such as "Horizontal" or "Vertical".</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); }
	}
}
