// Stand-in for Unity's static services: Time, Screen, Input, Debug, Application, PlayerPrefs,
// JsonUtility, Resources, Gizmos, scenes and their loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 1f / 60f;
		public static float deltaTime { get; internal set; } = 1f / 60f;
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;

		/// <summary>
		/// The fullscreen argument is ignored in this stub, while Unity also switches the window
		/// into or out of fullscreen.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
		}
	}

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Touch[] touches = new Touch[0];

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// An axis that was never set gives 0 here, while Unity throws for an axis that is not set
		/// up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(text);
			Application.Log(text, type);
		}

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, LogType.Exception); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		internal static void Log(string text, LogType type)
		{
			if (logMessageReceived != null)
				logMessageReceived(text, "", type);
		}

		public static bool isPlaying { get { return Engine.playing; } }
		public static string loadedLevelName { get { return Engine.sceneName; } }

		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) { Engine.pendingLoad = index; }

		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index >= 0)
				Engine.pendingLoad = index;
		}

		public static void Quit() { Engine.Quit(); }
	}

	/// <summary>
	/// Values live only in this dictionary for the life of the process, while Unity's PlayerPrefs
	/// are saved to disk and survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
	}

	/// <summary>
	/// JSON with Unity's field rules: public or [SerializeField] fields, not static, not
	/// [NonSerialized]; no properties.
	/// </summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } }
		};

		static void UnityFields(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object)
				return;
			info.Properties.Clear();
			for (var t = info.Type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Object.Serialized(f)) {
						var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
						p.Get = f.GetValue;
						p.Set = f.SetValue;
						info.Properties.Add(p);
					}
		}

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { Object o; Engine.resources.TryGetValue(path, out o); return o as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Engine.resources.Where(r => r.Key.StartsWith(path + "/")).OrderBy(r => r.Key).Select(r => r.Value).OfType<T>().ToArray();
		}
	}

	public static class Gizmos
	{
		/// <summary>
		/// Draws nothing in this stub, while Unity draws a wireframe sphere in the Scene view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// Always reports LoadSceneMode.Single, whereas Unity passes the mode the scene was loaded
		/// with.
		/// </summary>
		internal static void Loaded(Scene scene)
		{
			if (sceneLoaded != null)
				sceneLoaded(scene, LoadSceneMode.Single);
		}

		/// <summary>
		/// Progress climbs over frames to 0.9; the scene loads when activation is allowed.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			var op = new AsyncOperation { scene = sceneBuildIndex };
			if (sceneBuildIndex >= 0)
				Engine.loads.Add(op);
			return op;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Engine.SceneIndex(sceneName)); }
	}
}
