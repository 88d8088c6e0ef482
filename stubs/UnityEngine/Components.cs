// Stand-ins for Unity's Camera (perspective, 60 degrees vertical, on an 800 x 480 screen),
// sphere colliders with Physics.Raycast, AudioSource (a printed speaker) and ParticleEmitter.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public const float ScreenWidth = 800, ScreenHeight = 480;
		public float fieldOfView = 60;

		/// <summary>
		/// In this stub the camera is found by the object name "Main Camera", unlike Unity, which
		/// returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float HalfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float h = HalfHeight, w = h * ScreenWidth / ScreenHeight;
			Vector3 local = new Vector3((screen.x / ScreenWidth * 2 - 1) * w, (screen.y / ScreenHeight * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * local.normalized);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float h = HalfHeight, w = h * ScreenWidth / ScreenHeight;
			return new Vector3((local.x / (local.z * w) + 1) / 2 * ScreenWidth, (local.y / (local.z * h) + 1) / 2 * ScreenHeight, local.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	// A sphere around its object's position.
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public static class Physics
	{
		// The nearest enabled collider of an active object along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled || go.destroyed || !go.activeInHierarchy) continue;
				Vector3 oc = ray.origin - go.transform.position;
				float b = Vector3.Dot(oc, ray.direction);
				float disc = b * b - (Vector3.Dot(oc, oc) - c.radius * c.radius);
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				// A ray that starts inside a sphere hits it here at the far side, unlike Unity,
				// where a raycast that starts inside a collider does not detect that collider.
				if (t < 0) t = -b + (float)Math.Sqrt(disc);
				if (t >= 0 && t < best)
				{
					best = t;
					hit.collider = c;
					hit.distance = t;
				}
			}
			return hit.collider != null;
		}
	}

	// Prints each sound as it starts; one that isn't looping stops after its length.
	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool loop;
		public float length = 1;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && (loop || Engine.realTime - startedAt < length); } }

		public void Play()
		{
			if (!isPlaying) Engine.Print("sound: " + name);
			playing = true;
			startedAt = Engine.realTime;
		}

		public void Stop() { playing = false; }
	}

	public class ParticleEmitter : Component
	{
		public float minEmission = 10;
		public float maxEmission = 50;
	}
}
