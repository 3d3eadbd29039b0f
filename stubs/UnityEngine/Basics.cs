// Stand-in for the Unity engine's value types and services (not the engine itself): vectors,
// logging, the application's folders, the screen, input, PlayerPrefs and the like, with only the
// members that the project's code uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Matrix4x4 { }

	public static class Mathf { public static float Abs(float f) { return Math.Abs(f); } }

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	// Engine log lines go to standard error.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message, Object context = null) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		// The player sets the data folder; the bundled assets are the project's src/StreamingAssets.
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-data");
		public static string streamingAssetsPath { get; set; } = FindStreamingAssets();
		public static bool isEditor { get { return true; } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		// The editor ignores Quit; so does the stand-in.
		public static void Quit() { Debug.Log("Application.Quit (ignored, as in the editor)"); }

		static string FindStreamingAssets()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "src", "StreamingAssets"))) return Path.Combine(dir.FullName, "src", "StreamingAssets");
			return "StreamingAssets";
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public enum KeyCode { Space }
	public enum DeviceOrientation { Unknown, Portrait }
	public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	// The player's taps: the mouse button goes down or up for one frame.
	public static class Input
	{
		internal static bool mouseDown, mouseUp;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	// Kept in a file under persistentDataPath (PlayerPrefs.txt, a key and its value a line), written at each change.
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values()
		{
			if (loadedFrom != file)
			{
				loadedFrom = file;
				values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => Regex.Unescape(p[0]), p => Regex.Unescape(p[1])) : new Dictionary<string, string>();
			}
			return values;
		}
		static void Set(string key, string value)
		{
			Values()[key] = value;
			Save();
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, Values().Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
		// One line a pair: backslashes, tabs and line ends are written as escapes.
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"); }
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources
	{
		// Inactive objects too.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Engine.SceneObjects(true).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); } }
	}

	public class AudioSource : Behaviour { public float volume = 1f; }
	public class Canvas : Behaviour { public RenderMode renderMode = RenderMode.ScreenSpaceCamera; }
}

// Namespaces that the code names in using lines and uses nothing of.
namespace UnityEngine.Networking { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SocialPlatforms { }
