// Stand-in for the Unity engine: the application, saved preferences, time, input and quality settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		// A folder that a test can point elsewhere.
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Igra");
		public static int loadedLevel;

		// The level loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			LoadLevel(Player.scenes.FindIndex(s => s.name == name));
		}

		public static void LoadLevel(int index)
		{
			Player.pending = index;
		}

		public static void Quit()
		{
			Player.quit = true;
		}

		// Nothing streams: every level is there.
		public static float GetStreamProgressForLevel(string levelName)
		{
			return 1;
		}
	}

	// Kept in a file in persistentDataPath, so they last from one start to the next.
	public static class PlayerPrefs
	{
		static string path => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Read()
		{
			return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		static void Write(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey(string key)
		{
			return Read().ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return Read().GetValueOrDefault(key, "");
		}

		public static int GetInt(string key)
		{
			int.TryParse(GetString(key), out int value);
			return value;
		}

		public static void SetString(string key, string value)
		{
			Write(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Write(key, value.ToString());
		}
	}

	public static class Time
	{
		// Each frame is 0.1 s of time scaled by timeScale.
		public static float deltaTime, timeScale = 1;
		internal static double time;
		internal static int frameCount;
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class Input
	{
		public static Vector3 acceleration;
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
