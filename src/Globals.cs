using UnityEngine;

/// <summary>
/// The board and the controller of the scene, found by Init each time a scene starts.
/// </summary>
public static class Globals
{
	public static Board board;
	public static Controller controller;

	public static void Init()
	{
		// Either is null in a scene that has none: the main menu has no board.
		board = (Board)Object.FindObjectOfType(typeof(Board));
		controller = (Controller)Object.FindObjectOfType(typeof(Controller));
	}
}
