/*
 * Thin wrapper over Unity's logging and debug-drawing calls that silences them outside debug
 * builds and whenever Property.release is true. Every method follows the same pattern: check
 * IsEnable, then check Property.release, and only then forward the call unchanged to
 * UnityEngine.Debug. Because the class is named Debug in the global namespace, unqualified Debug
 * calls elsewhere reach this wrapper, so the original API is always written fully qualified here.
 * Reading Property.release triggers Property's static constructor, which runs Property.init and
 * sets the language, on the first call made in a debug build.
 */
using UnityEngine;

/// <summary>
/// Both gates must pass; with release left at its default of true, every member is a no-op even in
/// debug builds.
/// </summary>
public static class Debug {
	public static void Break() {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.Break();
		}
	}

	public static void Log(object message) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.Log(message);
		}
	}

	public static void Log(object message, Object context) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.Log(message, context);
		}
	}

	public static void LogError(object message) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.LogError(message);
		}
	}
	
	public static void LogError(object message, Object context) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.LogError(message, context);
		}
	}
	
	public static void LogWarning(object message) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.LogWarning(message);
		}
	}
	
	public static void LogWarning(object message, Object context) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.LogWarning(message, context);
		}
	}

	public static void DrawRay(Vector3 start, Vector3 dir) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.DrawRay(start, dir);
		}
	}
	
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.DrawRay(start, dir, color);
		}
	}
	
	public static void DrawLine(Vector3 start, Vector3 end) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.DrawLine(start, end);
		}
	}

	public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.DrawLine(start, end, color);
		}
	}

	/// <summary>
	/// Only this overload forwards duration and depthTest; the shorter overloads use Unity's
	/// defaults.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) {
		if (false == IsEnable()) {
			return;
		}

		if (!Property.release) {
			UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
		}
	}

	/// <summary>
	/// Checked before Property.release, so non-debug builds never touch Property from here.
	/// </summary>
	private static bool IsEnable() {
		return UnityEngine.Debug.isDebugBuild;
	}
}
