// Stand-in for Unity's Transform: a hierarchy of local positions and rotations with their world
// values. Scale is kept but, as no scene scales a parent, does not enter the world values.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
				Engine.Refresh(gameObject);
			}
		}

		// Links the parent without keeping the world pose (the clone of a prefab keeps local values).
		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			if (relativeTo == Space.World) position = position + new Vector3(x, y, z);
			else Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulers)
		{
			localRot = localRot * Quaternion.Euler(eulers);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Matches direct children by name only, whereas Unity's Find and FindChild also take a
		/// path such as "a/b" and walk down it.
		/// </summary>
		public Transform FindChild(string childName)
		{
			foreach (Transform child in children)
				if (child.name == childName) return child;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!gameObject.activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in children)
			{
				T found = child.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}
	}
}
