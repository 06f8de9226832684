// Stand-in for UnityEngine's Input and Screen: mouse and axes as the Player feeds them ("Mouse X" unset:
// the mouse's move over the last frame), no tilt; the screen size is a Player setting.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 mouse;
		static Vector3 lastMouse, moved;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] held = new bool[3];
		static readonly bool[] down = new bool[3];
		static readonly bool[] up = new bool[3];
		static readonly Queue<bool>[] queued = { new Queue<bool>(), new Queue<bool>(), new Queue<bool>() };

		public static Vector3 mousePosition { get { return mouse; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }

		public static float GetAxis(string axisName)
		{
			float v;
			if (axes.TryGetValue(axisName, out v))
				return v;
			// At the axis' default sensitivity, 0.1 a pixel.
			return axisName == "Mouse X" ? moved.x * 0.1f : 0f;
		}

		internal static void Queue(int button, bool pressed)
		{
			queued[button].Enqueue(pressed);
		}

		internal static void NextFrame()
		{
			moved = mouse - lastMouse;
			lastMouse = mouse;
			for (int b = 0; b < 3; b++)
			{
				down[b] = up[b] = false;
				if (queued[b].Count == 0)
					continue;
				bool s = queued[b].Dequeue();
				down[b] = s && !held[b];
				up[b] = !s && held[b];
				held[b] = s;
			}
		}

		internal static void Reset()
		{
			mouse = lastMouse = moved = Vector3.zero;
			axes.Clear();
			for (int b = 0; b < 3; b++)
			{
				held[b] = down[b] = up[b] = false;
				queued[b].Clear();
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return Player.ScreenWidth; } }
		public static int height { get { return Player.ScreenHeight; } }
	}
}
