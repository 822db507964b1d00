/*
 * Builds the game's objects without an editor. The constructor makes the prefabs and wires them
 * together, then takes them out of the scene with MakePrefab so that scene loads leave them alone.
 * Last, it registers one build method per scene name. Each load of a scene calls its method, which
 * makes fresh objects and hands them the prefabs in the fields.
 */
using UnityEngine;

/// <summary>
/// What the editor would hold: the prefabs, and the scenes Intro, MainMenu and Game built from them.
/// Art is left out: pieces are named objects with trigger boxes.
/// </summary>
public class Scenes
{
	/// <summary>
	/// These outlive every scene load, since loads destroy only objects still in the scene.
	/// </summary>
	GameObject prefabSelector;
	GameObject prefabArrowGreen, prefabArrowWhite, prefabArrowBlack;
	GameObject prefabPawn, prefabPawnLauncher, prefabKey, prefabChecker, prefabBurst;
	GameObject prefabGoal, prefabGoalWhite, prefabGoalBlack;
	/// <summary>
	/// Kept in the order BuildGame reads them: white king, rook, queen and bishop, then the black
	/// ones in the same order.
	/// </summary>
	GameObject[] aprefabChess = new GameObject[8];
	GameObject prefabDlgEOL, prefabDlgTutorial;
	GameObject prefabGreenSquare, prefabWhiteSquare;

	public Scenes()
	{
		prefabSelector = Make("selector");
		prefabSelector.layer = 9;
		// The selector's box is solid, 9 across and 1 high, unlike the pieces' trigger boxes.
		Box(prefabSelector, 9.0f, false);
		// Each arrow copies prefabSelector, so the selector has to exist first.
		prefabArrowGreen = MakeArrow("arrowGreen", Arrow.ArrowType.green);
		prefabArrowWhite = MakeArrow("arrowWhite", Arrow.ArrowType.white);
		prefabArrowBlack = MakeArrow("arrowBlack", Arrow.ArrowType.black);
		prefabPawn = MakePiece("pawn", typeof(Pawn));
		// The launcher is given prefabPawn on the next line, so the pawn is made before it.
		prefabPawnLauncher = MakePiece("pawnLauncher", typeof(PawnLauncher));
		((PawnLauncher)prefabPawnLauncher.GetComponent(typeof(PawnLauncher))).prefabPawn = prefabPawn;
		prefabKey = MakePiece("key", typeof(Key));
		prefabChecker = MakePiece("checker", typeof(Checker));
		prefabGoal = MakePiece("goal", typeof(Goal));
		// The three goal prefabs differ only in name, and Goal.PlaceOnBoard sets a goal's colour
		// and lid.
		prefabGoalWhite = MakePiece("goalWhite", typeof(Goal));
		prefabGoalBlack = MakePiece("goalBlack", typeof(Goal));
		for (int i = 0; i < aprefabChess.Length; i++)
		{
			aprefabChess[i] = MakePiece("chess" + i, typeof(NPP));
		}
		prefabBurst = Make("particleBurstNPP");
		// The burst has no collider but carries the pieces' tag.
		prefabBurst.tag = "resetsWithPuzzle";
		prefabGreenSquare = Make("squareGreen");
		prefabWhiteSquare = Make("squareWhite");
		prefabDlgEOL = MakeDialog("guiDlgEOL", "Well done! Every pawn is safe.", "btnDlgEOL", "Next level", "NextLevel");
		prefabDlgTutorial = MakeDialog("guiDlgTutorial", "", "btnDlgTutorial", "OK", "CloseTutorial");
		// MakePrefab also takes out each dialog's children, its message and its button.
		foreach (GameObject gobj in new GameObject[] { prefabSelector, prefabArrowGreen, prefabArrowWhite, prefabArrowBlack,
			prefabPawn, prefabPawnLauncher, prefabKey, prefabChecker, prefabGoal, prefabGoalWhite, prefabGoalBlack,
			prefabBurst, prefabGreenSquare, prefabWhiteSquare, prefabDlgEOL, prefabDlgTutorial })
		{
			gobj.MakePrefab();
		}
		foreach (GameObject gobj in aprefabChess)
		{
			gobj.MakePrefab();
		}

		// In this order the scenes get the indexes 0, 1 and 2, which OnLevelWasLoaded receives;
		// adding a name again only replaces its build method.
		Application.AddLevel("Intro", BuildIntro);
		Application.AddLevel("MainMenu", BuildMainMenu);
		Application.AddLevel("Game", BuildGame);
	}

	//--------------------------------------------------------------------
	// Scenes
	//--------------------------------------------------------------------
	void BuildIntro()
	{
		((ClickToContinue)Make("intro", typeof(ClickToContinue)).GetComponent(typeof(ClickToContinue))).strLvl = "MainMenu";
	}

	void BuildMainMenu()
	{
		// DoClick plays this AudioSource, and with no board in this scene Controller.Start makes
		// none.
		Make("controller", typeof(Controller), typeof(AudioSource));
		// "StartGame" names the Controller method that loads the Game scene.
		MakeTextButton("btnStartGame", "Start", "StartGame").AddComponent<MouseOverGrow>();
		Make("title", typeof(GUIText), typeof(GuiRatioFixer)).guiText.text = "Main Menu";
	}

	void BuildGame()
	{
		GameObject gobjCamera = Make("Main Camera", typeof(Camera));
		gobjCamera.tag = "MainCamera";
		gobjCamera.transform.position = new Vector3(0, 100, 0);

		// Board and BoardPlanner must share one object, because Controller.LateUpdate looks up the
		// planner through the board.
		GameObject gobjBoard = Make("board", typeof(Board), typeof(BoardPlanner));
		Board board = (Board)gobjBoard.GetComponent(typeof(Board));
		board.prefabGreenSquare = prefabGreenSquare;
		board.prefabWhiteSquare = prefabWhiteSquare;
		board.prefabPawnLauncher = prefabPawnLauncher;
		board.prefabKey = prefabKey;
		board.prefabGoal = prefabGoal;
		board.prefabGoalWhite = prefabGoalWhite;
		board.prefabGoalBlack = prefabGoalBlack;
		board.prefabChecker = prefabChecker;
		board.prefabParticleBurstNPP = prefabBurst;
		board.prefabKingWhite = aprefabChess[0];
		board.prefabRookWhite = aprefabChess[1];
		board.prefabQueenWhite = aprefabChess[2];
		board.prefabBishopWhite = aprefabChess[3];
		board.prefabKingBlack = aprefabChess[4];
		board.prefabRookBlack = aprefabChess[5];
		board.prefabQueenBlack = aprefabChess[6];
		board.prefabBishopBlack = aprefabChess[7];
		board.guiDlgEOL = prefabDlgEOL;
		board.guiDlgTutorial = prefabDlgTutorial;

		Make("controller", typeof(Controller), typeof(AudioSource));
		// The three pools each get all three arrow prefabs and differ only in name.
		foreach (string name in new string[] { "guiArrowGreen", "guiArrowWhite", "guiArrowBlack" })
		{
			ArrowPool pool = (ArrowPool)Make(name, typeof(ArrowPool), typeof(AudioSource)).GetComponent(typeof(ArrowPool));
			pool.prefabArrowGreen = prefabArrowGreen;
			pool.prefabArrowWhite = prefabArrowWhite;
			pool.prefabArrowBlack = prefabArrowBlack;
		}
		foreach (string name in new string[] { "guiNumArrowGreen", "guiNumArrowWhite", "guiNumArrowBlack", "guiNumLost", "guiNumSafe", "guiTitle" })
		{
			Make(name, typeof(GUIText));
		}
		foreach (string name in new string[] { "btnPlay", "btnPause", "btnRewind", "btnFF", "btnExit" })
		{
			Make(name, typeof(GUITexture), typeof(GUIButton));
		}
		// Controller.ShowTutorial acts only below level 100 and while no dialog shows.
		MakeTextButton("btnShowTutorial", "Tutorial", "ShowTutorial");

		// The board's surface: 48 x 48 from 0 in x and z, its top at y = 0
		GameObject gobjSurface = Make("boardSurface");
		gobjSurface.layer = 8;
		// A centre at y = -0.5 and a height of 1 span y = -1 to 0, and x and z run from 24 - 24 =
		// 0 to 48.
		gobjSurface.transform.position = new Vector3(24, -0.5f, 24);
		((BoxCollider)gobjSurface.AddComponent(typeof(BoxCollider))).size = new Vector3(48, 1, 48);
		// The floor under and around it, its top below y = -1
		GameObject gobjFloor = Make("floor");
		gobjFloor.layer = 8;
		// A centre at y = -3 and a height of 2 put the top at -2 and the bottom at -4, and x and z
		// run from -476 to 524.
		gobjFloor.transform.position = new Vector3(24, -3, 24);
		((BoxCollider)gobjFloor.AddComponent(typeof(BoxCollider))).size = new Vector3(1000, 2, 1000);
	}

	//--------------------------------------------------------------------
	// Helpers
	//--------------------------------------------------------------------
	static GameObject Make(string name, params System.Type[] atype)
	{
		// The object joins the scene at once with its Transform, and the given types follow in
		// order.
		GameObject gobj = new GameObject(name);
		foreach (System.Type type in atype)
		{
			gobj.AddComponent(type);
		}
		return gobj;
	}

	static void Box(GameObject gobj, float size, bool fTrigger)
	{
		BoxCollider box = (BoxCollider)gobj.AddComponent(typeof(BoxCollider));
		// The size sets x and z, and the height is always 1.
		box.size = new Vector3(size, 1, size);
		box.isTrigger = fTrigger;
	}

	// Two pieces on one square overlap; two on squares side by side never do.
	static GameObject MakePiece(string name, System.Type type)
	{
		GameObject gobj = Make(name, type);
		gobj.tag = "resetsWithPuzzle";
		Box(gobj, 2.5f, true);
		return gobj;
	}

	GameObject MakeArrow(string name, Arrow.ArrowType type)
	{
		GameObject gobj = Make(name, typeof(Arrow), typeof(AudioSource));
		// Arrows carry resetsWithLevel, not the pieces' resetsWithPuzzle.
		gobj.tag = "resetsWithLevel";
		Arrow arrow = (Arrow)gobj.GetComponent(typeof(Arrow));
		arrow.type = type;
		arrow.prefabSelector = prefabSelector;
		return gobj;
	}

	static GameObject MakeTextButton(string name, string text, string strAction)
	{
		// GUIText is added first, so the guiText below finds it.
		GameObject gobj = Make(name, typeof(GUIText), typeof(GUITextButton));
		gobj.guiText.text = text;
		((GUITextButton)gobj.GetComponent(typeof(GUITextButton))).strAction = strAction;
		return gobj;
	}

	static GameObject MakeDialog(string name, string msg, string nameButton, string textButton, string strAction)
	{
		GameObject gobj = Make(name, typeof(GUITexture));
		Make("dlgMsg", typeof(GUIText)).transform.parent = gobj.transform;
		// The message is found again by the name dlgMsg among the dialog's children.
		gobj.transform.FindChild("dlgMsg").guiText.text = msg;
		MakeTextButton(nameButton, textButton, strAction).transform.parent = gobj.transform;
		return gobj;
	}
}
