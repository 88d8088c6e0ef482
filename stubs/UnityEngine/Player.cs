// Stand-ins for Unity's Time, Input (one pointer, as on a phone, and keys), Application,
// PlayerPrefs (kept in a file when the host names one), Debug, Handheld, GUI and
// iPhoneSettings. What a player would see or hear is printed through Engine.Print.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
		public Vector2 position;
	}

	public static class Input
	{
		static bool held, pressed, released;
		static Vector2 delta;
		static Vector3 pointer;
		static string key;

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
		public static int touchCount { get { return held || released ? 1 : 0; } }
		public static bool GetKeyDown(string name) { return key == name; }

		public static Touch GetTouch(int index)
		{
			TouchPhase phase = pressed ? TouchPhase.Began : released ? TouchPhase.Ended : delta.x != 0 || delta.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { phase = phase, deltaPosition = delta, position = new Vector2(pointer.x, pointer.y) };
		}

		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new Touch[] { GetTouch(0) }; } }

		// That frame's pointer movement in pixels times 0.1.
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X") return delta.x * 0.1f;
			if (axis == "Mouse Y") return delta.y * 0.1f;
			return 0;
		}

		// The host's side: what the pointer and keys do in the coming frame.
		public static void Press(float x, float y) { held = true; pressed = true; pointer = new Vector3(x, y, 0); }
		public static void Release() { held = false; released = true; }
		public static void Key(string name) { key = name; }

		public static void Move(float dx, float dy)
		{
			delta = new Vector2(dx, dy);
			pointer = new Vector3(pointer.x + dx, pointer.y + dy, 0);
		}

		internal static void EndFrame()
		{
			pressed = released = false;
			delta = new Vector2(0, 0);
			key = null;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.sceneName; } }
		public static int loadedLevel { get { return Engine.sceneIndex; } }

		// Switches at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void LoadLevel(int index) { Engine.pendingScene = Engine.Scenes[index].Key; }

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url) { Engine.Print("open url: " + url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		// The host's side: keeps the prefs in this file (null keeps them in memory only).
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		public static int GetInt(string key)
		{
			string v;
			int i;
			return values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}

		public static string GetString(string key)
		{
			string v;
			return values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value.Replace("\n", " ")); }

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			Save();
		}

		static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("vibrate"); }
	}

	public static class GUI
	{
		// Printed when the text first shows.
		public static void Label(Rect position, string text) { Engine.Label(text); }
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

	public static class iPhoneSettings
	{
		// The phone's network state; the host switches it.
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}
}
