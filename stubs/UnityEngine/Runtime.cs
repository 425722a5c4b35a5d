// Stand-in for the Unity engine's static services (Input, Time, Application, PlayerPrefs,
// Resources, Screen, GUI) and its attributes, as far as the project calls them. The host presses
// keys and clicks through Engine; PlayerPrefs live in memory, or in a file the host names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Return, Escape, Space,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		JoystickButton0,
	}

	public static class Input
	{
		/// <summary>True during the frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static string inputString { get { return Engine.keysDown.Contains(KeyCode.Return) ? "\n" : ""; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameSeconds * Engine.timeScale; } }
		public static float time { get { return (float)Engine.now; } }
		public static int frameCount { get { return Engine.frameCount; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.LevelName; } }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void Quit() { Engine.RequestQuit(); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Resources
	{
		/// <summary>The asset the host registered under that path, else null.</summary>
		public static Object Load(string path) { Object o; return Engine.resources.TryGetValue(path, out o) ? o : null; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>The host's part: keep the values in this file (null: in memory only), loading what it holds.</summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[0] == "i") values[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else values[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
			}
		}

		static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
				lines.Add((kv.Value is int ? "i" : "f") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public static class GUI
	{
		/// <summary>True in the frame after the host clicked that label.</summary>
		public static bool Button(Rect position, string text) { return Engine.clicksNow.Contains(text); }
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return Engine.clicksNow.Contains(text); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
