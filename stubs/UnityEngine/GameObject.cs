// Stand-in for the Unity engine, not the engine: GameObject, and the scene that holds them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		// The objects of the scene, oldest first. Prefabs stand outside it.
		static List<GameObject> aScene = new List<GameObject>();
		static Dictionary<string, MethodInfo> mapMethod = new Dictionary<string, MethodInfo>();
		internal List<Component> aComponent = new List<Component>();
		public string tag = "Untagged";
		public int layer = 0;
		public bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			aScene.Add(this);
		}

		// Takes the object and its children out of the scene, as a prefab asset is kept.
		public void MakePrefab()
		{
			aScene.Remove(this);
			foreach (Transform child in transform.aChild) child.gameObject.MakePrefab();
		}

		internal static List<GameObject> ActiveInScene()
		{
			return aScene.FindAll(gobj => gobj.active);
		}
		internal static void DestroyScene()
		{
			foreach (GameObject gobj in aScene.ToArray()) gobj.DestroyNow();
		}

		internal GameObject Clone(string nameClone, Transform parent)
		{
			GameObject gobj = new GameObject(nameClone);
			gobj.tag = tag;
			gobj.layer = layer;
			gobj.active = active;
			gobj.transform.position = transform.position;
			gobj.transform.rotation = transform.rotation;
			gobj.transform.localScale = transform.localScale;
			gobj.transform.parent = parent;
			foreach (Component comp in aComponent)
			{
				if (!(comp is Transform)) gobj.aComponent.Add(comp.CloneFor(gobj));
			}
			foreach (Transform child in transform.aChild) child.gameObject.Clone(child.name, gobj.transform);
			return gobj;
		}

		internal void DestroyNow()
		{
			foreach (Transform child in transform.aChild.ToArray()) child.gameObject.DestroyNow();
			if (transform.parent != null) transform.parent.aChild.Remove(transform);
			foreach (Component comp in aComponent) comp.fDestroyed = true;
			fDestroyed = true;
			aScene.Remove(this);
		}
		internal void RemoveComponent(Component comp)
		{
			comp.fDestroyed = true;
			aComponent.Remove(comp);
		}

		public Component AddComponent(Type type)
		{
			// In this stub an added component gets no Awake call, unlike Unity, which calls Awake
			// at once.
			Component comp = (Component)Activator.CreateInstance(type);
			comp.gobj = this;
			aComponent.Add(comp);
			return comp;
		}
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}
		public Component GetComponent(Type type)
		{
			return aComponent.Find(comp => type.IsInstanceOfType(comp));
		}
		public GUIText guiText
		{
			get { return (GUIText)GetComponent(typeof(GUIText)); }
		}

		public static GameObject Find(string name)
		{
			// This stub matches a name with a slash as a whole name, unlike Unity, which reads it
			// as a path through the hierarchy.
			return ActiveInScene().Find(gobj => gobj.name == name);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
			return ActiveInScene().FindAll(gobj => gobj.tag == tag).ToArray();
		}

		// Calls the method, public or not, on every component that has it; returns whether one had.
		internal bool Send(string methodName, object arg)
		{
			bool fReceived = false;
			foreach (Component comp in aComponent.ToArray())
			{
				if (SendTo(comp, methodName, arg)) fReceived = true;
			}
			return fReceived;
		}
		internal bool SendTo(Component comp, string methodName, object arg = null)
		{
			MethodInfo method = FindMethod(comp.GetType(), methodName, arg != null);
			if (method == null || comp.fDestroyed) return false;
			try
			{
				method.Invoke(comp, (arg != null) ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				// The engine logs a script's exception and goes on.
				Console.Error.WriteLine("Exception in " + comp.GetType().Name + "." + methodName + ": " + e.InnerException);
			}
			return true;
		}
		static MethodInfo FindMethod(Type type, string methodName, bool fArg)
		{
			string key = type.FullName + "." + methodName + fArg;
			MethodInfo method;
			if (!mapMethod.TryGetValue(key, out method))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
					{
						if (m.Name == methodName && m.GetParameters().Length == (fArg ? 1 : 0)) method = m;
					}
				}
				mapMethod[key] = method;
			}
			return method;
		}
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Send(methodName, null) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
