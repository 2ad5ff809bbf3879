// Stand-in for the Unity engine (4.x API): the host's frame, time, input, saved values and the
// application's requests, which it records for the host to show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// What the host calls: the engine's frame, and a clean slate before a scene.
	public static class Engine
	{
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal static readonly List<Tuple<MonoBehaviour, IEnumerator>> routines = new List<Tuple<MonoBehaviour, IEnumerator>>();

		public static void Frame ()
		{
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in scripts.ToArray())
			{
				if (m.running && !m.started)
				{
					m.started = true;
					m.Call("Start");
				}
			}
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m.running)
					m.Call("Update");
			foreach (var due in invokes.Where(i => i.Item3 <= Time.time).ToArray())
			{
				invokes.Remove(due);
				if (due.Item1)
					due.Item1.Call(due.Item2);
			}
			// A coroutine goes on a step a frame, or once the load that it waits for is done.
			foreach (var routine in routines.ToArray())
			{
				if (!routine.Item1 || !(routine.Item2.Current is AsyncOperation load && load.progress < 1) && !routine.Item2.MoveNext())
					routines.Remove(routine);
			}
			foreach (AsyncOperation load in Application.loads)
				load.progress = Math.Min(1f, load.progress + 0.25f);
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			Input.touches = new Touch[0];
			Input.mouseDown = Input.mouseUp = false;
		}

		// Unloads every object and forgets the time, the requests and the sounds.
		public static void Reset ()
		{
			while (GameObject.all.Count > 0)
				Object.Destroy(GameObject.all[0]);
			invokes.Clear();
			routines.Clear();
			Time.time = 0;
			Application.loads.Clear();
			Application.urls.Clear();
			Application.quit = false;
			AudioSource.played.Clear();
		}
	}

	public static class Time
	{
		// A power of two, so that frame times add up exactly.
		public static float deltaTime = 1f / 32, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host for the next frame. A finger that touches also holds mouse button 0.
	public static class Input
	{
		public static readonly List<KeyCode> keysDown = new List<KeyCode>(), keysUp = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Vector3 mousePosition;

		public static int touchCount => touches.Length;
		public static bool GetKeyDown (KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp (KeyCode key) => keysUp.Contains(key);
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp (int button) => button == 0 && mouseUp;
		public static bool GetMouseButton (int button) => button == 0 && (mouseHeld || touches.Length > 0);
		public static bool GetButton (string name) => name == "Fire1" && GetMouseButton(0);
	}

	public class AsyncOperation
	{
		public string level;
		public float progress;
	}

	public static class Application
	{
		public static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		public static readonly List<string> urls = new List<string>();
		public static bool quit;

		public static void LoadLevel (string name) => loads.Add(new AsyncOperation { level = name, progress = 1 });

		public static AsyncOperation LoadLevelAsync (string name)
		{
			AsyncOperation load = new AsyncOperation { level = name };
			loads.Add(load);
			return load;
		}

		public static void OpenURL (string url) => urls.Add(url);
		public static void Quit () => quit = true;
	}

	public static class PlayerPrefs
	{
		// Set by the host: the file that keeps the values, one "key value" a line, strings in
		// quotes and floats with a point. Left null, the values stay in memory.
		public static string file;
		static Dictionary<string, object> values;

		public static Dictionary<string, object> all
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (file != null && File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] pair = line.Trim().Split(new[] { ' ' }, 2);
							if (pair.Length == 2)
								values[pair[0]] = Parse(pair[1].Trim());
						}
					}
				}
				return values;
			}
		}

		static object Parse (string text)
		{
			int i;
			float f;
			if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
				return text.Substring(1, text.Length - 2);
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				return i;
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : (object)text;
		}

		public static string Format (object value)
		{
			if (value is string)
				return "\"" + value + "\"";
			string text = ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
			return value is float && !text.Contains(".") && !text.Contains("E") ? text + ".0" : text;
		}

		static void Set (string key, object value)
		{
			all[key] = value;
			Save();
		}

		static void Save ()
		{
			if (file != null)
				File.WriteAllLines(file, all.Select(p => p.Key + " " + Format(p.Value)));
		}

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return all.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static bool HasKey (string key) => all.ContainsKey(key);
		public static int GetInt (string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat (string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString (string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt (string key, int value) => Set(key, value);
		public static void SetFloat (string key, float value) => Set(key, value);
		public static void SetString (string key, string value) => Set(key, value);

		public static void DeleteAll ()
		{
			all.Clear();
			Save();
		}
	}
}
