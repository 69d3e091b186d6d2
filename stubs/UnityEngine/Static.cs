// Plain stand-in of the Unity engine: input, application and scenes, player prefs, time, log, coroutine waits,
// the UI types, and the analytics service (records each event's name, no network).
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition => Engine.mousePosition;
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Application
	{
		[System.Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(int index) => Engine.LoadScene(index);
		[System.Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) => Engine.LoadScene(name);
		[System.Obsolete("Use SceneManager to determine what scenes have been loaded")]
		public static int loadedLevel => Engine.sceneIndex;

		public static void OpenURL(string url)
		{
			Engine.urls.Add(url);
			Debug.Log("OpenURL " + url);
		}

		/// <summary>
		/// Quit only sets Engine.quit and the run goes on, where a Unity player would close.
		/// </summary>
		public static void Quit() => Engine.quit = true;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are held in memory only and lost on Engine.Reset, where Unity's PlayerPrefs
		/// persist between runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
		public static void LogError(object message) => System.Console.Error.WriteLine(message);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName)
		{
			Engine.events.Add(customEventName);
			Debug.Log("Analytics " + customEventName);
		}
	}
}

namespace UnityEngine.Events
{
	// Only imported by the scripts.
	public delegate void UnityAction();
}
