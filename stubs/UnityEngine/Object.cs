// Stand-in for the Unity engine, not the engine: Object, the base of everything in a scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int idNext = 1;
		static List<Object> aDestroyPending = new List<Object>();
		internal int id = idNext++;
		internal bool fDestroyed = false;
		string strName = "";

		public virtual string name
		{
			get { return strName; }
			set { strName = value; }
		}

		// A destroyed object compares equal to null and converts to false, as in the engine.
		static bool IsNull(Object o)
		{
			return ((object)o == null) || o.fDestroyed;
		}
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}
		public override bool Equals(object other)
		{
			return (other is Object) ? this == (Object)other : (other == null && IsNull(this));
		}
		public override int GetHashCode()
		{
			return id;
		}

		// A clone of a GameObject with its children and components, as a prefab instance is made.
		public static Object Instantiate(Object original)
		{
			GameObject gobj = (GameObject)original;
			return gobj.Clone(gobj.name + "(Clone)", null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject gobj = (GameObject)Instantiate(original);
			gobj.transform.position = position;
			gobj.transform.rotation = rotation;
			return gobj;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj) aDestroyPending.Add(obj);
		}
		internal static void DestroyPending()
		{
			List<Object> a = aDestroyPending;
			aDestroyPending = new List<Object>();
			foreach (Object obj in a)
			{
				if (obj is GameObject) ((GameObject)obj).DestroyNow();
				else if (obj is Component) ((Component)obj).gameObject.RemoveComponent((Component)obj);
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] a = FindObjectsOfType(type);
			return (a.Length > 0) ? a[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> a = new List<Object>();
			foreach (GameObject gobj in GameObject.ActiveInScene())
			{
				foreach (Component comp in gobj.aComponent)
				{
					if (type.IsInstanceOfType(comp)) a.Add(comp);
				}
			}
			return a.ToArray();
		}
	}
}
