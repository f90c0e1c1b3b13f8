// Stand-in for the Unity engine: input, time, screen, GUI and level loading, set and read by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		public static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mouse;

		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
		public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !heldBefore.Contains("mouse" + button);
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 seconds in this stub, unlike Unity, where it is the measured length of the
		/// last frame.
		/// </summary>
		public const float deltaTime = 0.02f;
		public static float time;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 here, unlike Unity, which reports the actual window width.
		/// </summary>
		public const int width = 800;
		public static int height = 600;
		public static bool lockCursor;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI {
		static Stack<Rect> groups = new Stack<Rect>();

		public static void BeginGroup(Rect position) {
			groups.Push(OnScreen(position));
		}

		public static void EndGroup() {
			groups.Pop();
		}

		public static void Box(Rect position, string text) {
			Show("box", position, text);
		}

		public static bool Button(Rect position, string text) {
			Rect r = Show("button", position, text);
			Vector3 m = Input.mouse;
			return Input.GetMouseButtonDown(0) && m.x >= r.x && m.x < r.x + r.width && m.y >= r.y && m.y < r.y + r.height;
		}

		static Rect OnScreen(Rect r) {
			if (groups.Count > 0) {
				r.x += groups.Peek().x;
				r.y += groups.Peek().y;
			}
			return r;
		}

		static Rect Show(string kind, Rect position, string text) {
			Rect r = OnScreen(position);
			Console.WriteLine(kind + " \"" + text + "\" (" + r.x + ", " + r.y + ", " + r.width + ", " + r.height + ")");
			return r;
		}
	}

	public static class Application {
		public static string[] levels = { "confined", "level1", "level2", "level3", "testing", "credits" };
		public static int loadedLevel;
		public static string requested;

		public static void LoadLevel(string name) {
			requested = name;
		}

		public static void LoadLevel(int index) {
			requested = levels[index];
		}
	}
}
