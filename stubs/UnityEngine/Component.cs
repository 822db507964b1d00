// Stand-in for the Unity engine, not the engine: Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gobj;

		public GameObject gameObject
		{
			get { return gobj; }
		}
		public Transform transform
		{
			get { return gobj.transform; }
		}
		public override string name
		{
			get { return gobj.name; }
			set { gobj.name = value; }
		}
		public Component GetComponent(Type type)
		{
			return gobj.GetComponent(type);
		}
		public GUIText guiText
		{
			get { return gobj.guiText; }
		}
		public void SendMessage(string methodName)
		{
			gobj.SendMessage(methodName);
		}

		// A fresh instance with the public fields copied, as the engine copies what it saves.
		internal virtual Component CloneFor(GameObject gobjNew)
		{
			Component comp = (Component)Activator.CreateInstance(GetType());
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				field.SetValue(comp, field.GetValue(this));
			}
			comp.gobj = gobjNew;
			return comp;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool fStarted = false;
		internal List<IEnumerator> aCoroutine = new List<IEnumerator>();

		// Runs the coroutine to its first yield now, then a step each frame.
		public void StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			IEnumerator routine = (IEnumerator)method.Invoke(this, null);
			if (routine.MoveNext()) aCoroutine.Add(routine);
		}
		internal void StepCoroutines()
		{
			foreach (IEnumerator routine in aCoroutine.ToArray())
			{
				if (!routine.MoveNext()) aCoroutine.Remove(routine);
			}
		}
	}

	// Positions are world positions: moving a parent leaves its children where they are.
	public sealed class Transform : Component
	{
		Transform tfmParent = null;
		internal List<Transform> aChild = new List<Transform>();
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return tfmParent; }
			set
			{
				if (tfmParent != null) tfmParent.aChild.Remove(this);
				tfmParent = value;
				if (value != null) value.aChild.Add(this);
			}
		}
		public void Translate(float x, float y, float z)
		{
			position = position + new Vector3(x, y, z);
		}
		public Transform FindChild(string name)
		{
			return aChild.Find(child => child.name == name);
		}
	}
}
