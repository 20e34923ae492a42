// Stand-in for Unity 5's runtime services (UnityEngine): Time, Input, Screen, Application, Debug,
// PlayerPrefs (kept in a file in the working folder), Resources (placeholder files and registered
// prefabs), and the SceneManagement namespace.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		internal static float unscaledTime { get; private set; }
		internal static int frameCount { get; private set; }
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0; }
	}

	public enum TouchPhase { Began }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host set for the frame of a tap.</summary>
	public static class Input
	{
		static bool down;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		/// <summary>
		/// Only button 0 can read true. Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		internal static void Press(Vector2 screen)
		{
			mousePosition = screen;
			down = true;
			touches = new[] { new Touch { position = screen, phase = TouchPhase.Began } };
		}
		internal static void Release() { down = false; touches = new Touch[0]; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 720 by 1280, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
	public enum LogType { Error, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback callback;
		/// <summary>
		/// This is always Android, whatever the machine running the stub.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel(int index) { Host.LoadScene(index); }
		/// <summary>
		/// The link is only written to the host's output. Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Output.WriteLine("OpenURL: " + url); }
		public static void RegisterLogCallback(LogCallback handler) { callback = handler; }
		/// <summary>
		/// The stack trace passed to the callback is always empty, unlike Unity's.
		/// </summary>
		internal static void Logged(string text, LogType type) { if (callback != null) callback(text, "", type); }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Host.Output.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Logged(text, type);
		}
	}

	/// <summary>Kept between launches in the file PlayerPrefs.txt in the working folder, as the device keeps them.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string File { get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = System.IO.File.Exists(File)
						? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
						: new Dictionary<string, string>();
				return prefs;
			}
		}
		/// <summary>
		/// Each change is written to the file at once. Unity writes on quit or when
		/// PlayerPrefs.Save is called.
		/// </summary>
		static void Set(string key, string value) { Prefs[key] = value; Save(); }
		static void Save() { System.IO.File.WriteAllLines(File, Prefs.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value))); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return Prefs.ContainsKey(key) && int.TryParse(Prefs[key], out v) ? v : defaultValue; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>
		/// A prefab the host registered under path, else a blank clip (Resources/path.wav) or sprite
		/// (Resources/path.png) beside the program, else null.
		/// </summary>
		public static Object Load(string path)
		{
			Object asset;
			if (Host.resources.TryGetValue(path, out asset)) return asset;
			if (cache.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (System.IO.File.Exists(file + ".wav")) asset = new AudioClip { name = Path.GetFileName(path) };
			else if (System.IO.File.Exists(file + ".png")) asset = new Sprite { name = Path.GetFileName(path), texture = new Texture2D(1, 1) };
			if (asset != null) cache[path] = asset;
			return asset;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>
		/// This does nothing and returns void. Unity's unloads unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}

// GameControl's using needs the namespace; nothing in it is called.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
