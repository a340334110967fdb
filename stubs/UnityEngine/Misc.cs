// Stand-in for Unity's UnityEngine statics and attributes: Debug, Application, Screen, PlayerPrefs, Input, Caching, Physics, attributes, enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		/// <summary>
		/// Does nothing here; in Unity it pauses the editor.
		/// </summary>
		public static void Break() { }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		WebGLPlayer = 17,
	}

	public static class Application
	{
		// What this host is; a test may set another.
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		static string s_persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-persistent");
		// A folder that exists, as on a device.
		public static string persistentDataPath
		{
			get { System.IO.Directory.CreateDirectory(s_persistentDataPath); return s_persistentDataPath; }
			// Unity's persistentDataPath is read-only, but this setter lets a caller move it.
			set { s_persistentDataPath = value; }
		}
		public static string streamingAssetsPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Always true in this stub, whereas Unity answers false in edit mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// No image file is written, unlike Unity, which saves a screenshot.
		/// </summary>
		public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename + ": nothing is rendered"); }
		/// <summary>
		/// Only logs, whereas Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height can be set here, but in Unity they are read-only and report the real
		/// window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); }
		public static void DeleteAll() { s_values.Clear(); }
		public static void Save() { }
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		Q = 113,
		W = 119,
		KeypadEnter = 271,
		F8 = 289,
		Menu = 319,
	}

	// Input as a test sets it: a key or button pressed for the next frame, and the mouse position.
	public static class Input
	{
		static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		static readonly HashSet<int> s_buttonsDown = new HashSet<int>();
		static readonly HashSet<KeyCode> s_keysNext = new HashSet<KeyCode>();
		static readonly HashSet<int> s_buttonsNext = new HashSet<int>();

		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// Reads what PressKey queued rather than a device, so a key counts as down only between
		/// the next BeginFrame and EndFrame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return s_buttonsDown.Contains(button); }

		public static void PressKey(KeyCode key) { s_keysNext.Add(key); }
		public static void PressMouseButton(int button) { s_buttonsNext.Add(button); }

		internal static void BeginFrame()
		{
			s_keysDown.Clear(); s_keysDown.UnionWith(s_keysNext); s_keysNext.Clear();
			s_buttonsDown.Clear(); s_buttonsDown.UnionWith(s_buttonsNext); s_buttonsNext.Clear();
		}
		internal static void EndFrame() { s_keysDown.Clear(); s_buttonsDown.Clear(); }
		internal static void Clear() { EndFrame(); s_keysNext.Clear(); s_buttonsNext.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		/// <summary>
		/// Returns true without removing anything, whereas Unity deletes the cached files.
		/// </summary>
		public static bool CleanCache() { return true; }
	}

	// No physics world: rays hit nothing.
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
	}

	public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }

	public sealed class LightmapData
	{
		public Texture2D lightmapColor { get; set; }
		public Texture2D lightmapDir { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapsMode lightmapsMode { get; set; }
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public enum FontStyle { Normal = 0, Bold = 1 }

	// ---- attributes ----
	public sealed class SerializeField : Attribute { }

	public sealed class HideInInspector : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public string componentMenu { get; private set; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only the one-type form exists here, but Unity also has constructors for two and three
		/// types, which fill m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
}
