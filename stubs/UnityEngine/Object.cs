// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
// Unity itself is not rebuilt: this holds only what the game's scripts, the other stand-ins and
// the example call, written from those callers and ../shared/ENGINE.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool IsGone { get { return destroyed; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsGone;
			bool bNull = (object)b == null || b.IsGone;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Destroys at once, sending OnDisable and making the object compare equal to null right
		/// away, whereas Unity only destroys it after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null) Engine.DestroyObject(go);
			else obj.destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original as GameObject;
			// Unity also clones a Component by copying its whole GameObject and returning the
			// copy's component; this stub throws for anything but a GameObject.
			if (go == null) throw new ArgumentException("only GameObjects can be instantiated here");
			return Engine.Clone(go, position, rotation);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isPrefab;
		internal bool keep;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (Engine.InLoadedScene(this)) Engine.Print((value ? "shown " : "hidden ") + name);
			Engine.Refresh(this);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName);
		}

		/// <summary>
		/// Compares the whole name only, whereas Unity treats a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool IsGone { get { return destroyed || gameObject == null || gameObject.destroyed; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Collider collider { get { return gameObject.collider; } }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute { }
}
