// Stand-in for Unity's value types and engine services (vectors, colours, Screen, Time, Input, Application, Random,
// Debug). Unity is not rebuilt: the screen is the 800x480 the menus are laid out for, time advances with the host's
// frames, touches come from the host, and what would leave the device (opened addresses, logs) is printed.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum SystemLanguage { Chinese, English, Japanese, Korean, Unknown }
	public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public struct Touch {
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input {
		private static Touch[] mTouches = new Touch[0];

		public static int touchCount { get { return mTouches.Length; } }

		public static Touch GetTouch(int index) {
			return mTouches[index];
		}

		// Host: the touches of the coming frames.
		public static void SetTouches(params Touch[] touches) {
			mTouches = touches;
		}
	}

	public static class Application {
		/// <summary>
		/// Only Japanese, English, Korean and Chinese UI cultures are mapped; any other gives
		/// Unknown here, whereas Unity names many more languages.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
				case "ja": return SystemLanguage.Japanese;
				case "en": return SystemLanguage.English;
				case "ko": return SystemLanguage.Korean;
				case "zh": return SystemLanguage.Chinese;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// Always Android in this stub, unlike Unity, where this reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL(string url) {
			Console.WriteLine("open url: " + url);
		}
	}

	public static class Random {
		private static System.Random mRandom = new System.Random();

		public static float Range(float min, float max) {
			return min + (float)mRandom.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		/// <summary>
		/// Settable and true by default here; Unity's is read-only and tells whether the player is
		/// a development build.
		/// </summary>
		public static bool isDebugBuild { get; set; } = true;

		public static void Break() { Console.WriteLine("debug: break"); }
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void Log(object message, Object context) { Console.WriteLine("log: " + message + " (" + context.name + ")"); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void LogError(object message, Object context) { Console.WriteLine("error: " + message + " (" + context.name + ")"); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogWarning(object message, Object context) { Console.WriteLine("warning: " + message + " (" + context.name + ")"); }
		public static void DrawRay(Vector3 start, Vector3 dir) { DrawLine(start, start + dir); }
		/// <summary>
		/// Here and in the DrawLine overloads below, colour, duration and depth test are ignored
		/// and the line is only printed, where Unity draws it in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { DrawLine(start, start + dir); }
		public static void DrawLine(Vector3 start, Vector3 end) { Console.WriteLine("debug line: " + start + " - " + end); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { DrawLine(start, end); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { DrawLine(start, end); }
	}
}
