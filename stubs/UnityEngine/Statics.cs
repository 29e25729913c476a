// Stand-in for Unity 4's static services (UnityEngine.dll): resources, preferences, the application,
// input, time, the screen, random numbers, the log and the device's identity, as the scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string p_path)
		{
			return Load(p_path, typeof(Object));
		}

		// reads Resources/ beside the build, whatever the file's extension, not minding case
		public static Object Load(string p_path, Type p_type)
		{
			Object asset;
			if (!s_loaded.TryGetValue(p_path, out asset))
			{
				asset = Read(p_path);
				s_loaded[p_path] = asset;
			}
			return asset != null && p_type.IsInstanceOfType(asset) ? asset : null;
		}

		private static Object Read(string p_path)
		{
			string[] parts = p_path.Split('/');
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder)) return null;
			for (int idx = 0; idx < parts.Length - 1 && folder != null; idx++)
			{
				folder = Match(Directory.GetDirectories(folder), parts[idx], Path.GetFileName);
			}
			string file = folder == null ? null : Match(Directory.GetFiles(folder), parts[parts.Length - 1], Path.GetFileNameWithoutExtension);
			if (file == null) return null;

			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png":
					return new Texture2D { name = name };
				case ".ttf":
					return new Font { name = name };
				default:
					return new TextAsset(name, File.ReadAllBytes(file));
			}
		}

		private static string Match(string[] p_paths, string p_name, Func<string, string> p_nameOf)
		{
			return Array.Find(p_paths, path => string.Equals(p_nameOf(path), p_name, StringComparison.OrdinalIgnoreCase));
		}
	}

	// kept in memory for the run
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> s_prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string p_key, int p_default = 0)
		{
			object value;
			return s_prefs.TryGetValue(p_key, out value) && value is int ? (int)value : p_default;
		}

		public static void SetInt(string p_key, int p_value)
		{
			s_prefs[p_key] = p_value;
		}

		public static string GetString(string p_key, string p_default = "")
		{
			object value;
			return s_prefs.TryGetValue(p_key, out value) && value is string ? (string)value : p_default;
		}

		public static void SetString(string p_key, string p_value)
		{
			s_prefs[p_key] = p_value;
		}

		/// <summary>
		/// Writes nothing in this stub, while Unity's Save writes the preferences to disk.
		/// </summary>
		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			s_prefs.Clear();
		}
	}

	public static class Application
	{
		internal static bool s_hasQuit;

		public static string loadedLevelName { get; internal set; }

		// the game runs as on the device
		public static bool isEditor { get { return false; } }

		public static void LoadLevel(string p_level)
		{
			Engine.s_levelToLoad = p_level;
		}

		public static AsyncOperation LoadLevelAsync(string p_level)
		{
			LoadLevel(p_level);
			return new AsyncOperation();
		}

		public static void OpenURL(string p_url)
		{
			Debug.Log("OpenURL: " + p_url);
		}

		/// <summary>
		/// Only logs and sets s_hasQuit here, while Unity closes the application.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			s_hasQuit = true;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	// what the player presses holds for one frame
	public static class Input
	{
		private static KeyCode s_keyDown;
		private static bool s_isMouseDown;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode p_key)
		{
			return p_key == s_keyDown;
		}

		public static bool GetMouseButtonDown(int p_button)
		{
			return p_button == 0 && s_isMouseDown;
		}

		internal static void PressKey(KeyCode p_key)
		{
			s_keyDown = p_key;
		}

		internal static void Touch(float p_x, float p_y)
		{
			s_isMouseDown = true;
			mousePosition = new Vector3(p_x, p_y, 0.0F);
		}

		internal static void Clear()
		{
			s_keyDown = KeyCode.None;
			s_isMouseDown = false;
		}
	}

	// a fixed frame of 1/60 s
	public static class Time
	{
		internal static int s_frameCount;

		public static float deltaTime { get { return 1.0F / 60.0F; } }
		public static float time { get { return s_frameCount * deltaTime; } }
		public static int frameCount { get { return s_frameCount; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 320 here, while Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 320; } }
	}

	public static class Random
	{
		private static readonly System.Random s_random = new System.Random();

		public static int Range(int p_min, int p_max)
		{
			return s_random.Next(p_min, p_max);
		}

		public static float Range(float p_min, float p_max)
		{
			// This never returns p_max, since NextDouble stays below 1, while Unity's float Range
			// can return p_max.
			return p_min + (float)s_random.NextDouble() * (p_max - p_min);
		}
	}

	public static class Debug
	{
		public static void Log(object p_message)
		{
			Console.WriteLine(p_message);
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The lower-cased machine name here, while Unity gives an identifier for the device
		/// itself.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName.ToLower(CultureInfo.InvariantCulture); } }
	}
}
