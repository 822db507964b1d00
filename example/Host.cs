/*
 * Drives the game from text: Main hands each line of standard input to Do until input ends. Do
 * turns a line into mouse, button or wait input and runs frames through PlayerLoop, or prints the
 * scene with Show. The constructor registers the scenes and queues Intro, and its one frame ends
 * by building Intro, whose behaviours start at the next frame or mouse event. Each frame here
 * advances by FRAME_TIME, never by the clock.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's part for a player: loads the first scene, runs frames, and turns typed lines
/// into input. The README lists the lines.
/// </summary>
public class Host
{
	public const float FRAME_TIME = 1.0f / 30.0f;

	public static void Main()
	{
		Host host = new Host();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			host.Do(line, Console.Out);
		}
	}

	public Host()
	{
		Screen.width = 800;
		Screen.height = 600;
		// Kept for what it does, not as an object: it makes the prefabs and registers the three
		// scenes with Application.
		new Scenes();
		// This only queues the load, and the frame below builds Intro at its end.
		Application.LoadLevel("Intro");
		PlayerLoop.RunFrame(FRAME_TIME);
	}

	public void Do(string line, TextWriter output)
	{
		// Runs of spaces give no empty words, so "wait  2" reads as "wait 2".
		string[] aword = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (aword.Length == 0)
		{
			return;
		}
		// A missing argument becomes "", which press reports as no button.
		string strArg = (aword.Length > 1) ? aword[1] : "";
		switch (aword[0])
		{
		case "mouse":
			if (aword.Length < 3)
			{
				goto default;
			}
			// The invariant culture reads "400.5" the same whatever the system locale.
			Input.MoveMouse(float.Parse(aword[1], CultureInfo.InvariantCulture), float.Parse(aword[2], CultureInfo.InvariantCulture));
			PlayerLoop.RunFrame(FRAME_TIME);
			break;
		case "press":
			if (!Input.Press(strArg))
			{
				output.WriteLine("no button " + strArg);
			}
			// A frame runs even for an unknown button, and a press is released at the end of that
			// frame.
			PlayerLoop.RunFrame(FRAME_TIME);
			break;
		case "down":
		case "up":
		case "click":
		case "hover":
		case "leave":
			GameObject gobj = GameObject.Find(strArg);
			if (gobj == null)
			{
				output.WriteLine("no object " + strArg);
				break;
			}
			// Hover sends OnMouseEnter, leave OnMouseExit, and down and click OnMouseDown; click
			// then sends OnMouseUp too, so it runs two frames.
			if (aword[0] != "up")
			{
				Mouse(gobj, (aword[0] == "hover") ? "OnMouseEnter" : ((aword[0] == "leave") ? "OnMouseExit" : "OnMouseDown"));
			}
			if (aword[0] == "up" || aword[0] == "click")
			{
				Mouse(gobj, "OnMouseUp");
			}
			break;
		case "wait":
			// Seconds become whole frames: "wait 1" is 1 / (1/30) = 30 frames, "wait 0.5" is 15,
			// and a negative time runs none.
			int cFrame = (int)Math.Round(double.Parse(strArg, CultureInfo.InvariantCulture) / FRAME_TIME);
			for (int i = 0; i < cFrame; i++)
			{
				PlayerLoop.RunFrame(FRAME_TIME);
			}
			break;
		case "show":
			// Show runs no frame, so it prints what the last command left.
			Show(output);
			break;
		default:
			output.WriteLine("unknown line: " + line);
			break;
		}
	}

	// Sends a mouse event to the object, unless an earlier one left the scene with it, then runs a frame.
	// A scene loaded at the end of the last frame has started first.
	static void Mouse(GameObject gobj, string methodName)
	{
		PlayerLoop.StartNew();
		if (gobj)
		{
			gobj.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
		PlayerLoop.RunFrame(FRAME_TIME);
	}

	void Show(TextWriter output)
	{
		foreach (UnityEngine.Object obj in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
		{
			output.WriteLine(((GUIText)obj).name + ": " + ((GUIText)obj).text);
		}
		foreach (UnityEngine.Object obj in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
		{
			output.WriteLine(((GUITexture)obj).name + ": grey " + ((GUITexture)obj).color.r.ToString(CultureInfo.InvariantCulture));
		}
		foreach (UnityEngine.Object obj in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			string str = null;
			if (obj is Pawn)
			{
				str = "pawn " + ((Pawn)obj).color;
			}
			else if (obj is NPP)
			{
				str = ((NPP)obj).color + " " + ((NPP)obj).type;
			}
			else if (obj is Goal)
			{
				str = "goal " + ((Goal)obj).color + (((Goal)obj).IsOpen() ? " open" : " shut");
			}
			else if (obj is Arrow)
			{
				Arrow arrow = (Arrow)obj;
				str = "arrow " + arrow.type + " " + DirName(arrow.dir) + " " + arrow.state;
			}
			else if (obj is Key || obj is Checker || obj is PawnLauncher)
			{
				str = obj.GetType().Name.ToLowerInvariant();
			}
			if (str != null)
			{
				// Squares off the board, such as a launcher's -1, are printed too.
				int x, y;
				Globals.board.XYFromPosition(((MonoBehaviour)obj).transform.position, out x, out y);
				output.WriteLine(str + " " + x + "," + y);
			}
		}
	}

	static string DirName(Vector3 dir)
	{
		if (dir == Vector3.left) return "left";
		if (dir == Vector3.right) return "right";
		// Forward prints "up", and any other direction, Vector3.back included, prints "down".
		return (dir == Vector3.forward) ? "up" : "down";
	}
}
