// Stand-in for the Unity engine, not the engine: box colliders, ray casts, triggers and a camera looking straight down.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger = false;
	}

	// A box centred on its object, size in world units.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal Vector3 min { get { return transform.position - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + size * 0.5f; } }
	}

	public static class Physics
	{
		static HashSet<long> setContact = new HashSet<long>();

		static List<BoxCollider> ActiveColliders()
		{
			List<BoxCollider> a = new List<BoxCollider>();
			foreach (Object obj in Object.FindObjectsOfType(typeof(BoxCollider))) a.Add((BoxCollider)obj);
			return a;
		}

		// The nearest box on a layer of the mask that the ray crosses, and the point where it enters.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float tBest = distance;
			float[] aOrigin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] aDir = { ray.direction.x, ray.direction.y, ray.direction.z };
			foreach (BoxCollider box in ActiveColliders())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				float tEnter = 0, tExit = tBest;
				float[] aMin = { box.min.x, box.min.y, box.min.z };
				float[] aMax = { box.max.x, box.max.y, box.max.z };
				for (int i = 0; i < 3 && tEnter <= tExit; i++)
				{
					if (aDir[i] == 0)
					{
						if (aOrigin[i] < aMin[i] || aOrigin[i] > aMax[i]) tEnter = float.MaxValue;
						continue;
					}
					float t0 = (aMin[i] - aOrigin[i]) / aDir[i];
					float t1 = (aMax[i] - aOrigin[i]) / aDir[i];
					tEnter = Math.Max(tEnter, Math.Min(t0, t1));
					tExit = Math.Min(tExit, Math.Max(t0, t1));
				}
				if (tEnter <= tExit && tEnter < tBest)
				{
					tBest = tEnter;
					hit.point = ray.origin + ray.direction * tEnter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}

		// OnTriggerEnter goes to both objects once when two boxes, one a trigger, begin to overlap.
		internal static void SendTriggers()
		{
			List<BoxCollider> a = ActiveColliders();
			Vector3[] aMin = a.ConvertAll(box => box.min).ToArray();
			Vector3[] aMax = a.ConvertAll(box => box.max).ToArray();
			HashSet<long> setNow = new HashSet<long>();
			for (int i = 0; i < a.Count; i++)
			{
				for (int j = i + 1; j < a.Count; j++)
				{
					BoxCollider boxA = a[i], boxB = a[j];
					if (!(boxA.isTrigger || boxB.isTrigger) || boxA.gameObject == boxB.gameObject) continue;
					if (aMin[i].x >= aMax[j].x || aMin[j].x >= aMax[i].x ||
						aMin[i].y >= aMax[j].y || aMin[j].y >= aMax[i].y ||
						aMin[i].z >= aMax[j].z || aMin[j].z >= aMax[i].z) continue;
					long key = ((long)Math.Min(boxA.id, boxB.id) << 32) | (long)Math.Max(boxA.id, boxB.id);
					setNow.Add(key);
					if (setContact.Contains(key)) continue;
					if (boxA) boxA.gameObject.Send("OnTriggerEnter", boxB);
					if (boxB) boxB.gameObject.Send("OnTriggerEnter", boxA);
				}
			}
			setContact = setNow;
		}
	}

	// Screen pixel (px, py) looks straight down at world x = px / 10, z = py / 10.
	public class Camera : Behaviour
	{
		public static Camera mainCamera
		{
			get
			{
				foreach (Object obj in Object.FindObjectsOfType(typeof(Camera)))
				{
					if (((Camera)obj).gameObject.tag == "MainCamera") return (Camera)obj;
				}
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x / 10.0f, transform.position.y, position.y / 10.0f), Vector3.down);
		}
	}
}
