// Stand-in for what the Unity player does around the scripts: the scene's objects, the lifecycle
// messages (Awake, OnEnable, Start, Update, OnGUI, OnDisable), Invoke, scene loads, prefab clones
// and the frame loop. The example program drives it; it is not part of Unity's scripting API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		// Where what a player would see and hear is printed, one line each.
		public static TextWriter Output = Console.Out;
		// The build's scenes in order, each with the builder that makes its objects.
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<string> labelsShown = new HashSet<string>();
		static HashSet<string> labelsThisFrame = new HashSet<string>();
		static bool building;
		static int invokeCount;
		internal static string pendingScene;
		internal static string sceneName;
		internal static int sceneIndex;
		internal static float time, realTime, deltaTime;

		public static bool QuitRequested { get; internal set; }

		class Invocation { public MonoBehaviour target; public string method; public float due; public int order; }

		public static void Print(string line) { Output.WriteLine(line); }

		// Any object of the scene by name, active or not (for the host's look at it).
		public static GameObject FindAny(string name)
		{
			return objects.Find(go => go.name == name);
		}

		// Drops every object and pending call, for a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			invokes.Clear();
			labelsShown.Clear();
			pendingScene = null;
			sceneName = null;
			time = realTime = deltaTime = 0;
			Time.timeScale = 1;
			QuitRequested = false;
			Input.EndFrame();
		}

		// Loads a scene at once, as the player does at its start.
		public static void LoadScene(string name)
		{
			pendingScene = name;
			LoadPending();
		}

		// Makes a scene object into a prefab: kept outside the scene, neither found nor updated.
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (GameObject part in Tree(go))
			{
				part.isPrefab = true;
				objects.Remove(part);
			}
			return go;
		}

		public static void Frame()
		{
			realTime += FrameTime;
			deltaTime = FrameTime * Time.timeScale;
			time += deltaTime;

			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.live && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.live && mb.started) Call(mb, "Update");

			List<Invocation> due = invokes.FindAll(i => i.due <= time);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			foreach (Invocation inv in due)
			{
				invokes.Remove(inv);
				if (inv.target != null) Call(inv.target, inv.method);
			}

			labelsThisFrame = new HashSet<string>();
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.live && mb.started) Call(mb, "OnGUI");
			labelsShown = labelsThisFrame;

			Input.EndFrame();
			if (pendingScene != null) LoadPending();
		}

		internal static void Label(string text)
		{
			if (!labelsShown.Contains(text) && !labelsThisFrame.Contains(text)) Print("label: " + text);
			labelsThisFrame.Add(text);
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Invocation { target = target, method = method, due = time + delay, order = invokeCount++ });
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			int index = Scenes.FindIndex(s => s.Key == name);
			if (index < 0) throw new ArgumentException("no scene named " + name);

			Unload(objects.FindAll(go => !Root(go).keep));
			invokes.RemoveAll(i => i.target == null);
			Print("scene: " + name);

			sceneName = name;
			sceneIndex = index;
			building = true;
			Scenes[index].Value();
			building = false;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Refresh(go);
		}

		internal static bool InLoadedScene(GameObject go)
		{
			return !building && !go.isPrefab && !go.destroyed;
		}

		static GameObject Root(GameObject go)
		{
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		static List<GameObject> Tree(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children.ToArray()) all.AddRange(Tree(child.gameObject));
			return all;
		}

		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live) yield return mb;
				}
		}

		static bool ShouldBeLive(MonoBehaviour mb)
		{
			return InLoadedScene(mb.gameObject) && mb.enabledFlag && mb.gameObject.activeInHierarchy;
		}

		// Brings each behaviour under go in line with its object's activity and its own enabled flag:
		// Awake (once) and OnEnable when it becomes live, OnDisable when it stops being live.
		internal static void Refresh(GameObject go)
		{
			if (building || go.isPrefab) return;
			foreach (GameObject part in Tree(go))
				foreach (Component c in part.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (ShouldBeLive(mb) && !mb.live)
					{
						if (!mb.awoken)
						{
							mb.awoken = true;
							Call(mb, "Awake");
							if (!ShouldBeLive(mb) || mb.live) continue;
						}
						mb.live = true;
						Call(mb, "OnEnable");
					}
					else if (!ShouldBeLive(mb) && mb.live)
					{
						mb.live = false;
						Call(mb, "OnDisable");
					}
				}
		}

		internal static void DestroyObject(GameObject go)
		{
			Unload(Tree(go));
			go.transform.SetParentLocal(null);
		}

		// Sends OnDisable to the live behaviours of these objects, then takes them out of the scene.
		static void Unload(List<GameObject> parts)
		{
			foreach (GameObject part in parts)
				foreach (Component c in part.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				}
			foreach (GameObject part in parts)
			{
				part.destroyed = true;
				objects.Remove(part);
			}
		}

		// Calls a parameterless method by name, private ones too. As in Unity, an exception in a
		// script is printed and the game goes on.
		internal static void Call(Component target, string method)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + method;
			MethodInfo info;
			if (!methods.TryGetValue(key, out info))
			{
				for (Type t = type; t != null && info == null; t = t.BaseType)
					info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = info;
			}
			if (info == null) return;
			try { info.Invoke(target, null); }
			catch (TargetInvocationException e)
			{
				Print("exception in " + type.Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		// Clones a prefab's whole hierarchy, pointing every reference inside it at the clone's part.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(original, null, map, pairs);
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
				Behaviour b = pair.Key as Behaviour;
				if (b != null) ((Behaviour)pair.Value).enabledFlag = b.enabledFlag;
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
