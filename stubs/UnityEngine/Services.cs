// Stand-in for Unity's player services: Application (Android player, LoadLevel through Engine),
// Debug (one printed line each), Input (set by the host between frames), PlayerPrefs (kept in a
// file), Resources (shipped text, the start's prefabs, blank placeholders), Screen and SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// The platform is always Android in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.loadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.loadLevel(name);
			return new AsyncOperation { readyFrame = Time.frameCount + 1 };
		}
		public static void Quit() { Engine.quit = true; }
	}

	public static class Debug
	{
		/// <summary>Where the lines go; the host points it at its output.</summary>
		public static TextWriter output = Console.Out;
		/// <summary>
		/// This is always false in this stub, where Unity gives true in the editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		static void write(string prefix, object message)
		{
			// Line breaks in a message become spaces so each call prints one line, unlike Unity,
			// which keeps multi-line messages.
			output.WriteLine(prefix + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace('\n', ' '));
		}
		public static void Log(object message) { write("", message); }
		public static void LogWarning(object message) { write("Warning: ", message); }
		public static void LogError(object message) { write("Error: ", message); }
	}

	public enum KeyCode
	{
		Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		/// <summary>The touches of this frame; the host sets them.</summary>
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration = Vector3.zero;
		public static Vector3 mousePosition = Vector3.zero;

		public static void SetKey(KeyCode k, bool down) { if (down) held.Add(k); else held.Remove(k); }
		internal static void endFrame()
		{
			before = new HashSet<KeyCode>(held);
			for (int i = 0; i < touches.Count; i++)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touches.RemoveAt(i--); continue; }
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				touches[i] = t;
			}
		}

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return held.Contains(k) && !before.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !held.Contains(k) && before.Contains(k); }
		static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { { "Jump", KeyCode.Space }, { "Cancel", KeyCode.Escape } };
		public static bool GetButton(string name)
		{
			KeyCode k;
			return (buttons.TryGetValue(name, out k) && held.Contains(k)) || GetAxis(name) != 0;
		}
		/// <summary>
		/// Axes jump straight between -1, 0 and 1 here, with no joystick and no sensitivity or
		/// gravity smoothing as in Unity's default input settings.
		/// </summary>
		public static float GetAxis(string name)
		{
			if (name == "Horizontal") return (held.Contains(KeyCode.D) || held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.A) || held.Contains(KeyCode.LeftArrow) ? 1 : 0);
			if (name == "Vertical") return (held.Contains(KeyCode.W) || held.Contains(KeyCode.UpArrow) ? 1 : 0) - (held.Contains(KeyCode.S) || held.Contains(KeyCode.DownArrow) ? 1 : 0);
			return 0;
		}
		/// <summary>A phone has no mouse.</summary>
		public static bool GetMouseButtonDown(int b) { return false; }
		public static bool GetMouseButtonUp(int b) { return false; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool dirty;
		/// <summary>The file the values are kept in: $PLAYERPREFS_DIR/PlayerPrefs.txt, else under the user's home.</summary>
		public static string path
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-prefs");
				return Path.Combine(dir, "PlayerPrefs.txt");
			}
		}
		static Dictionary<string, string> all
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}
		static void set(string key, string value) { all[key] = value; dirty = true; }
		static string get(string key) { string v; return all.TryGetValue(key, out v) ? v : null; }
		public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { set(key, value); }
		public static int GetInt(string key, int def) { int v; return int.TryParse(get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def; }
		public static string GetString(string key, string def) { return get(key) ?? def; }
		public static void DeleteAll() { all.Clear(); dirty = true; }
		public static void Save()
		{
			if (!dirty) return;
			dirty = false;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, all.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	public static class Resources
	{
		/// <summary>The folder of shipped text assets: the Resources folder beside the game.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Type> kinds = new Dictionary<string, Type> {
			{ "materials", typeof(Material) }, { "lightMap", typeof(Texture2D) },
		};
		/// <summary>
		/// A path with no prefab and no text file still gives a blank placeholder object in this
		/// stub, where Unity's Resources.Load returns null for a missing asset.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject prefab = Engine.loadPrefab(path);
			if (prefab != null) return prefab;
			string file = Path.Combine(folder, path + ".txt");
			if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			if (path.StartsWith("lightMap/") && path.ToLowerInvariant().Contains("probe")) return new LightProbes { name = path };
			Type kind;
			if (!kinds.TryGetValue(path.Split('/')[0], out kind)) kind = typeof(Texture2D);
			Object o = placeholder(kind);
			o.name = Path.GetFileName(path);
			return o;
		}
		internal static Object placeholder(Type t)
		{
			if (t == typeof(Texture)) t = typeof(Texture2D);
			return (Object)Activator.CreateInstance(t, true);
		}
		/// <summary>
		/// Neither unload call frees anything here, and the returned operation keeps readyFrame at
		/// zero.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object o) { }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	/// <summary>800 x 480 unless a test sets another size.</summary>
	public static class Screen
	{
		public static int width = 800, height = 480;
	}


	public static class SystemInfo
	{
		/// <summary>This machine's memory in MB; SYSTEM_MEMORY_MB plays a phone with less.</summary>
		public static int systemMemorySize
		{
			get
			{
				int mb;
				return int.TryParse(Environment.GetEnvironmentVariable("SYSTEM_MEMORY_MB"), out mb) ? mb : (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
			}
		}
		/// <summary>
		/// These are fixed values in this stub, not read from the device.
		/// </summary>
		public static int graphicsMemorySize { get { return 512; } }
		public static int graphicsShaderLevel { get { return 30; } }
	}
}
