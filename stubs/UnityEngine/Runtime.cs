// Stand-in for the game engine (Unity): time, input, saves, resources, scenes, logging and the
// attributes that the game's scripts use. What leaves the game is printed as one line (Engine.Print).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static void OpenURL(string url) => Engine.Print("Page opened: " + url);

		/// <summary>
		/// This stub only prints a line, while Unity's Quit closes a built player.
		/// </summary>
		public static void Quit() => Engine.Print("Application quit");
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());

		public static void LogError(object message) => Engine.Print("Error: " + message);

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireCube(Vector3 center, Vector3 size) { }

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawIcon(Vector3 center, string name) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) => GetInt(key, 0);

		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

		public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0;

		public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";

		public static void SetInt(string key, int value) => prefs[key] = value;

		public static void SetFloat(string key, float value) => prefs[key] = value;

		public static void SetString(string key, string value) => prefs[key] = value;

		public static bool HasKey(string key) => prefs.ContainsKey(key);

		public static void DeleteKey(string key) => prefs.Remove(key);

		public static void DeleteAll() => prefs.Clear();

		/// <summary>
		/// Save does nothing in this stub, and values live only in a static dictionary for the
		/// process. Unity's Save writes them to disk, so they outlast the session.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance) =>
			Engine.resources.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type requiredComponent) => type = requiredComponent;
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name => Engine.scene;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

		public static Scene GetActiveScene() => new Scene();
	}
}
