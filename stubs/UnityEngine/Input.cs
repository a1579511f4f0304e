// Stand-in of the Unity engine (UnityEngine): input, time, screen, application, device, log and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}

	// What the player or a test sets: the Set* calls and mousePosition/inputString. A press
	// counts as "Down" in the first frame that it is held, a release as "Up" in the frame after.
	public static class Input
	{
		static bool[] mouse = new bool[3], mouselast = new bool[3];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keyslast = new HashSet<KeyCode>();

		// screen pixels, origin bottom left, y up, as Unity gives it
		public static Vector3 mousePosition { get; set; }
		// text typed this frame; '\b' is a backspace
		public static string inputString { get; set; } = "";

		public static void SetMouseButton(int button, bool down) { mouse[button] = down; }
		public static void SetKey(KeyCode key, bool down)
		{
			if (!down) { keys.Remove(key); return; }
			keys.Add(key);
			if (key == KeyCode.Backspace) inputString += "\b";
			if (key == KeyCode.Return) inputString += "\n";
		}

		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouse[button] && !mouselast[button]; }
		public static bool GetMouseButtonUp(int button) { return !mouse[button] && mouselast[button]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keyslast.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && keyslast.Contains(key); }
		public static string[] GetJoystickNames() { return new string[0]; }

		internal static void endframe()
		{
			Array.Copy(mouse, mouselast, mouse.Length);
			keyslast = new HashSet<KeyCode>(keys);
			inputString = "";
		}

		internal static void reset()
		{
			mouse = new bool[3];
			mouselast = new bool[3];
			keys.Clear();
			keyslast.Clear();
			mousePosition = Vector3.zero;
			inputString = "";
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		internal static void advance() { frameCount++; time = frameCount * deltaTime; }
		internal static void reset() { frameCount = 0; time = 0; timeScale = 1f; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string identifier { get { return "com.standin.game"; } }
		public static string version { get { return "1.0"; } }
		public static bool isEditor { get { return false; } }
		// set when the game asks to quit; the player stops then
		public static bool hasQuit;

		// the folder that GAME_DATA_PATH names, else "savedata" under the current directory
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "savedata");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void Quit() { hasQuit = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		// the setting DEVICE_ID, so that runs on one machine can be two devices
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("DEVICE_ID");
				return string.IsNullOrEmpty(id) ? "0a1b2c3d4e5f60718293a4b5c6d7e8f9" : id;
			}
		}
		public static string deviceModel { get { return "standin"; } }
		public static string operatingSystem { get { return "Android"; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.WriteLine(e); }
	}

	// Prefabs, scenes and art are not shipped: a prefab loads as a blank object, every other asset
	// as a blank placeholder that keeps its path as name. A text asset reads Resources/PATH.txt
	// beside the program when it is there; a test may give it its text through Resources.texts.
	public static class Resources
	{
		// the size of a loaded texture: one board cell of the game (its pieces are 112 pixels apart)
		public const int texturesize = 112;
		public static Dictionary<string, string> texts = new Dictionary<string, string>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object o;
			if (loaded.TryGetValue(key, out o)) return o;
			if (type == typeof(GameObject)) o = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(texturesize, texturesize);
			else if (type == typeof(Sprite)) { Texture2D t = new Texture2D(texturesize, texturesize); t.name = path; o = Sprite.Create(t, new Rect(0, 0, texturesize, texturesize), new Vector2(0.5f, 0.5f)); }
			else if (type == typeof(TextAsset)) { string t, f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"); if (!texts.TryGetValue(path, out t) && File.Exists(f)) t = File.ReadAllText(f); o = new TextAsset(t); }
			else o = (Object)Activator.CreateInstance(type, true);
			if (!(o is GameObject)) o.name = path;
			loaded[key] = o;
			return o;
		}

		public static void UnloadUnusedAssets() { }
		internal static void reset() { loaded.Clear(); texts.Clear(); }
	}
}
