// Stands in for UnityEngine's static services: Resources, Debug, Input, Application, Screen, Time, Random, Mathf, GUI, SystemInfo, TouchScreenKeyboard.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// path + ".xml" under the output's Resources folder is a text asset; anything else is missing art.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			return new Texture { name = path };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine("LOG " + message); }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		public static string inputString { get { return Engine.typed; } }
		public static bool GetMouseButtonDown(int button) { return Engine.down[button]; }
		public static bool GetMouseButtonUp(int button) { return Engine.up[button]; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Engine.dataPath; } }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { Engine.pendingLevel = Array.FindIndex(Engine.levels, t => t.Name == name); }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Engine.Out.WriteLine("URL " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 in this stub, unlike Unity, where width and height follow the actual
		/// screen or window.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Time
	{
		public static float time { get { return Engine.time; } }
	}

	public static class Random
	{
		public static int Range(int min, int max) { return max <= min ? min : min + Engine.rnd.Next(max - min); }
		public static float Range(float min, float max) { return min + (float)(Engine.rnd.Next(0x1000001) / (double)0x1000000) * (max - min); }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public static class GUI
	{
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// Button always returns false here, while Unity returns true on the frame it is clicked;
		/// TextField and PasswordField hand back their text unchanged.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { return text; }
		public static string PasswordField(Rect position, string password, char maskChar) { return password; }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard { text = text }; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text); }
	}
}
