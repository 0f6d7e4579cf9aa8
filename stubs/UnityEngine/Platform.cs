// Stand-in for the Unity engine (UnityEngine): input, screen, application, preferences, quality and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Backspace, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, Menu }

	public enum SystemLanguage { English, Turkish, German, French, Spanish, Italian, Russian, Unknown }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool mouse;
		static Vector3 mousePos;
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return mousePos; } }
		/// <summary>
		/// Only button 0 can ever read as pressed in this stub. Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>Host member: mouse state stays until changed.</summary>
		public static void SetMouse(bool pressed, float x, float y)
		{
			mouse = pressed;
			mousePos = new Vector3(x, y, 0f);
		}

		/// <summary>Host member: the key reads as down during the next frame only.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>Host member: the touches stay until set again.</summary>
		public static void SetTouches(Touch[] touches) { touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

		internal static void EndFrame()
		{
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			mouse = false;
			mousePos = Vector3.zero;
			touchList = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; } = -2;

		internal static void Reset() { width = 1280; height = 720; sleepTimeout = -2; }
	}

	public static class Application
	{
		/// <summary>Starts as the machine's UI language (from LANG / LC_ALL), as a phone's does.</summary>
		public static SystemLanguage systemLanguage { get; set; } = DeviceLanguage();
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Always true here, whereas Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Host members: what the game asked for.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool isQuitting { get; internal set; }

		/// <summary>
		/// The URL is only logged and recorded in openedURLs, unlike Unity, which hands it to the
		/// system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
			openedURLs.Add(url);
		}

		/// <summary>
		/// Only sets isQuitting. Unity's player application actually shuts down.
		/// </summary>
		public static void Quit()
		{
			isQuitting = true;
		}

		internal static void Reset() { isQuitting = false; openedURLs.Clear(); }

		static SystemLanguage DeviceLanguage()
		{
			string name = CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
			return Enum.TryParse(name, out SystemLanguage language) ? language : SystemLanguage.Unknown;
		}
	}

	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> store;

		/// <summary>Host/test member: where Save writes; setting it drops the in-memory store.</summary>
		public static string filePath
		{
			get
			{
				if (path == null)
				{
					string env = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
					path = string.IsNullOrEmpty(env) ? "PlayerPrefs.json" : env;
				}
				return path;
			}
			set
			{
				path = value;
				store = null;
			}
		}

		static Dictionary<string, string> Store
		{
			get
			{
				if (store == null)
				{
					store = new Dictionary<string, string>();
					if (File.Exists(filePath))
						store = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath)) ?? store;
				}
				return store;
			}
		}

		public static void SetString(string key, string value) { Store[key] = value; }

		public static string GetString(string key, string defaultValue = "") => Store.TryGetValue(key, out string v) ? v : defaultValue;

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); }

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(filePath, JsonSerializer.Serialize(Store, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public static class QualitySettings
	{
		static int level = 2;

		public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		/// <summary>
		/// The second argument is ignored and the index is clamped to 0..2, so a level set here is
		/// always one of the three fixed names.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Math.Clamp(index, 0, 2); }
	}

	public static class Debug
	{
		/// <summary>Host member: false silences the log.</summary>
		public static bool logToConsole = true;

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		static void Write(string prefix, object message)
		{
			if (logToConsole)
				Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}
}
