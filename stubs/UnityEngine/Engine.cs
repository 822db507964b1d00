// Stand-in for the Unity engine, not the engine: input, time, screen, GUI elements, sound, levels and the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// The buttons of the input settings.
		static readonly string[] aButton = { "Select", "DropCurrent", "SelectLeft", "SelectRight", "SelectUp", "SelectDown", "PickupStriped", "PickupWhite", "PickupBlack" };
		static HashSet<string> setPressed = new HashSet<string>();

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKeyDown
		{
			get { return setPressed.Count > 0; }
		}
		public static bool GetButtonDown(string buttonName)
		{
			if (Array.IndexOf(aButton, buttonName) < 0) throw new ArgumentException("Input Button " + buttonName + " is not setup.");
			return setPressed.Contains(buttonName);
		}

		// The host's side: a press lasts until the end of the next frame.
		public static bool Press(string buttonName)
		{
			if (Array.IndexOf(aButton, buttonName) < 0) return false;
			setPressed.Add(buttonName);
			return true;
		}
		public static void MoveMouse(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
		}
		internal static void Release()
		{
			setPressed.Clear();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();

		internal override Component CloneFor(GameObject gobjNew)
		{
			GUIText guitext = (GUIText)base.CloneFor(gobjNew);
			guitext.material = new Material();
			guitext.material.color = material.color;
			return guitext;
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	// There is no sound device: playing does nothing.
	public class AudioSource : Behaviour
	{
		public void Play()
		{
		}
	}

	public static class Application
	{
		static List<string> aLevelName = new List<string>();
		static List<Action> aLevelBuild = new List<Action>();
		static string levelPending = null;

		// The host's side: the scenes of the build, in order.
		public static void AddLevel(string name, Action build)
		{
			int index = aLevelName.IndexOf(name);
			if (index < 0)
			{
				aLevelName.Add(name);
				aLevelBuild.Add(build);
			}
			else
			{
				aLevelBuild[index] = build;
			}
		}
		public static string loadedLevelName { get; private set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			levelPending = name;
		}
		internal static void LoadPending()
		{
			if (levelPending == null) return;
			int index = aLevelName.IndexOf(levelPending);
			levelPending = null;
			if (index < 0)
			{
				Debug.Log("Level could not be loaded");
				return;
			}
			GameObject.DestroyScene();
			aLevelBuild[index]();
			loadedLevelName = aLevelName[index];
			foreach (GameObject gobj in GameObject.ActiveInScene()) gobj.Send("OnLevelWasLoaded", index);
		}
	}

	// The frame that the host runs: Start, Update, coroutines, LateUpdate, triggers, destroys, level load.
	public static class PlayerLoop
	{
		public static void RunFrame(float deltaTime)
		{
			// What the host's events destroyed between frames is gone before this one.
			Object.DestroyPending();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> a = StartNew();
			foreach (MonoBehaviour mb in a) Call(mb, "Update");
			foreach (MonoBehaviour mb in a)
			{
				if (mb) mb.StepCoroutines();
			}
			foreach (MonoBehaviour mb in a) Call(mb, "LateUpdate");
			Physics.SendTriggers();
			Object.DestroyPending();
			Application.LoadPending();
			Input.Release();
		}
		// Starts the behaviours that have not started, as the engine does before a frame's input events
		// and updates, and returns the scene's behaviours, newest first, so a click that an arrow handles
		// is seen as handled by the board.
		public static List<MonoBehaviour> StartNew()
		{
			List<MonoBehaviour> a = new List<MonoBehaviour>();
			foreach (Object obj in Object.FindObjectsOfType(typeof(MonoBehaviour))) a.Add((MonoBehaviour)obj);
			a.Reverse();
			foreach (MonoBehaviour mb in a)
			{
				if (!mb.fStarted && mb)
				{
					mb.fStarted = true;
					Call(mb, "Start");
				}
			}
			return a;
		}
		static void Call(MonoBehaviour mb, string methodName)
		{
			if (mb && mb.gameObject.active) mb.gameObject.SendTo(mb, methodName);
		}
	}
}
