/*
 * Runs the puzzle board: it builds each level from a fixed layout chosen by the controller's
 * current level, records which arrow sits on each square of a square grid, and counts keys and
 * pawns until every launched pawn is saved. CreateBoard must run first, because it allocates the
 * arrow grid, binds the three arrow-pool objects found by name and then calls ResetPuzzle(true). A
 * click in Update selects or unselects a placed arrow, but only when the game is not playing, no
 * dialog is open and no arrow is being dragged. Dragging, placing, picking up and returning move
 * one selected arrow between the pools, the grid and the hand, and the state field records
 * playing, paused or dragging. Pawn and arrow counts are written to GUIText objects, which are
 * looked up by name whenever this class changes those counts.
 */
using UnityEngine;

public sealed class Board : MonoBehaviour
{
	public const int MAX_LEVEL = 15;
	// Editor-specified parameters
	public int sizeBoard = 8; // 8 x 8
	/// <summary>
	/// World units along one side of a square. PosFromXY multiplies by it and XYFromPosition
	/// divides by it, so with the default 6.0 square x covers world x from 6x up to 6x + 6.
	/// </summary>
	public float UNITS_PER_SQUARE = 6.0f;

	// Editor-specified External objects
	public GameObject prefabGreenSquare;
	public GameObject prefabWhiteSquare;
	public GameObject prefabPawnLauncher;
	public GameObject prefabKey;
	public GameObject prefabGoal;
	public GameObject prefabGoalWhite;
	public GameObject prefabGoalBlack;
	public GameObject prefabChecker;
	public GameObject prefabParticleBurstNPP;

	public GameObject prefabKingWhite;
	public GameObject prefabRookWhite;
	public GameObject prefabQueenWhite;
	public GameObject prefabBishopWhite;
	
	public GameObject prefabKingBlack;
	public GameObject prefabRookBlack;
	public GameObject prefabQueenBlack;
	public GameObject prefabBishopBlack;

	public GameObject guiDlgEOL;
	private GameObject eolDialog;
	public GameObject guiDlgTutorial;
	private GameObject tutDialog;
	private string strTutorialMsg;
	
	// Internal variables
	private const int cArrowPool = 3; // 3 pools, one for each type
	/// <summary>
	/// Indexed through ArrowTypeToIndex, so slot order follows the Arrow.ArrowType enum values. The
	/// slots stay null until InitArrowPools finds the GUI objects by name.
	/// </summary>
	private GameObject[] aArrowPool = new GameObject[cArrowPool]; // Array of GameObjects with ArrowPool components
	private int cKey = 0; // number of keys left on the board
	/// <summary>
	/// Total pawns this puzzle's launchers will release, summed by CreatePawnLauncher.
	/// IncrementSafePawn compares the saved count with it to detect a win.
	/// </summary>
	private int cPawn = 0;
	private int cPawnSaved = 0;
	/// <summary>
	/// Lost pawns are counted apart and never lower cPawn. ResetPuzzle zeroes all these counters
	/// before it rebuilds the layout.
	/// </summary>
	private int cPawnLost = 0;
	/// <summary>
	/// Static, so one sequence is shared by every Board and keeps counting across levels and
	/// resets. GetNewPieceID hands out 1000 first, then 1001 and so on.
	/// </summary>
	static private int idNextFree = 1000; // start somewhere unconfusable

	/// <summary>
	/// Before any call the field holds playing, the enum's default value. After that, playing is
	/// assigned only by ChangedIsPlaying(true). Every drag that ends here ends in paused.
	/// </summary>
	enum GameState { playing, paused, dragging };
	private GameState state;
	/// <summary>
	/// The one arrow that is selected or in hand. SelectArrow and StartDragging set it, and
	/// UnselectArrow clears it, destroying the arrow first when it is being dragged.
	/// </summary>
	private Arrow arrowSelected;
	private GameObject[,] aarrowPlaced; // [x,y] array of placed arrows, null = nothing
	/// <summary>
	/// When set, Update skips its selection logic on the next Select press. That press clears the
	/// flag again, so it swallows exactly one click.
	/// </summary>
	private bool fSelectAlreadyHandled;

	//--------------------------------------------------------------------
	// Query Functions
	//--------------------------------------------------------------------
	public bool IsDragging()
	{
		return state == GameState.dragging;
	}

	//--------------------------------------------------------------------
	// Logic Functions
	//--------------------------------------------------------------------
	public void StartDragging(Arrow arrowIn)
	{
		// The arrow in hand stays selected, whether it was lifted from the board or taken from a pool.
		arrowSelected = arrowIn;
		// While the state is dragging, Update's click selection is blocked. StopDragging,
		// PlaceArrow or ReturnArrowToPool later set the state back to paused.
		state = GameState.dragging;
	}
	
	public void StopDragging()
	{
		// The state always becomes paused, not whatever it was before the drag, so ending a drag
		// never resumes play.
		state = GameState.paused; 
	}	
	
	/// <summary>
	/// Unity calls this after a scene load, so the pools are looked for again in the new scene.
	/// InitArrowPools searches only when the green slot is empty.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
        InitArrowPools();
	}
	
	void InitArrowPools()
	{
		// This code runs every time a level is loaded. So don't use it to create stuff. Dammit!
        if (aArrowPool[ArrowTypeToIndex(Arrow.ArrowType.green)] == null)
        {
            // The green slot decides for all three: once it is set, later calls search nothing and
            // the slots found earlier are kept. Unity's overloaded == also treats a destroyed
            // object as null, so if a scene change destroyed the old pool, the search runs again.
            aArrowPool[ArrowTypeToIndex(Arrow.ArrowType.green)] = GameObject.Find("guiArrowGreen");
            aArrowPool[ArrowTypeToIndex(Arrow.ArrowType.white)] = GameObject.Find("guiArrowWhite");
            aArrowPool[ArrowTypeToIndex(Arrow.ArrowType.black)] = GameObject.Find("guiArrowBlack");
        }
    }
	
	void Update()
	{
		// GetButtonDown is true only on the frame the Select input goes down, so each press is
		// handled once.
		if (Input.GetButtonDown ("Select"))
		{
			// Mouse button has just been pressed down
			
			UnityEngine.Vector3 posWorld;
			// The raycast hits only layer 8 board pieces. A click that hits nothing on that layer
			// never reaches the grid lookup.
			if (!fSelectAlreadyHandled && Globals.board.GetPositionOfMouseOver(out posWorld))
			{
				int x, y;
				bool fOnBoard = Globals.board.XYFromPosition(posWorld, out x, out y);
				// Selection changes only outside play: never while pawns run, behind a dialog, or
				// with an arrow in hand.
				if (fOnBoard && !Globals.controller.IsPlaying() && !IsDialogShowing() && !IsDragging())
				{
					// Click Arrow code
					GameObject gobjArrowOnSquare = aarrowPlaced[x, y];
					// The old selection is kept so a click on a new square can be told apart from
					// a click on the arrow already selected.
					Arrow arrowSelectedOld = arrowSelected;
					if (gobjArrowOnSquare != null)
					{
						// Didn't just pick up an arrow, might be picking one up
						if (arrowSelectedOld == null || gobjArrowOnSquare != arrowSelectedOld.gameObject)
						{
							// Have clicked in a different + non-empty square
							UnselectArrow();
							// The old arrow is unselected first because SelectArrow does not clear
							// the previous highlight. A click on the arrow that is already
							// selected matches neither branch, so it is left as it is.
							SelectArrow(gobjArrowOnSquare);
						}
					}
					else if (arrowSelectedOld != null)
					{
						// Have clicked in an empty square, implying to unselect
						UnselectArrow();
					}
				}
			}
			// Cleared on every press, handled or not, so a flag set by SetSelectAlreadyHandled or
			// ResetPuzzle applies to one press only.
			fSelectAlreadyHandled = false;
		}
	}

	public void CreateBoard(int x, int y)
	{
		// sizeBoard sets both sides, so the grid is x by x. The array is replaced, which drops
		// every arrow recorded in the old grid.
		sizeBoard = x;
		aarrowPlaced = new GameObject[sizeBoard, sizeBoard];
		
		
		// The pools must be bound before ResetPuzzle(true), because its CreateArrowPool calls read
		// these slots.
		InitArrowPools();

		ResetPuzzle(true);
	}

	//--------------------------------------------------------------------
	// Helper functions
	//--------------------------------------------------------------------

	public Vector3 PosFromXY(int x, int y)
	{
		// Returns the centre of square (x, y) on the y = 0 plane. With the default 6.0 square, (2,
		// 5) gives (15, 0, 33), and XYFromPosition maps that back to (2, 5). The 3.0 offset is a
		// fixed number, so it equals half a square only at the default size.
		Vector3 vecOut = new Vector3( 3.0f + UNITS_PER_SQUARE * x, 0.0f, 3.0f + UNITS_PER_SQUARE * y);
		return vecOut;
	}

	// Takes in a point, returns whether it is pointing to an actual element or not
	public bool IsOffTheBoard(Vector3 posToTest)
	{
		int x, y;

		// Anything above -1.0f is on the board, even if it is up in the air
		// This allows the arrow to fall down when it is placed
		bool fIsOnBoard = false;
		// A point below -1.0 counts as off the board without any square lookup. Above that height,
		// only x and z decide.
		if (posToTest.y >= -1.0f) // Arrow height (just about)
		{
			fIsOnBoard = XYFromPosition(posToTest, out x, out y);
		}
		return (fIsOnBoard == false);
	}

	// Takes in a point, returns whether it is pointing to an actual element or not
	public bool IsOffTheBoard(int x, int y)
	{
		// Valid squares run from 0 to sizeBoard - 1 on both axes. Launchers and goals placed at -1
		// or 8 on the default board lie outside this range.
		return (x < 0 || x >= sizeBoard || y < 0 || y >= sizeBoard);
	}

	// Takes in an x and z position, returns which x and y it is pointing to
	public bool XYFromPosition(Vector3 posToTest, out int x, out int y)
	{
		// Floor is used rather than a plain cast, so x = -0.5 gives square -1 and reads as off the
		// board, where a cast would give 0. The out values are set even when the method returns
		// false.
		x = (int)Mathf.Floor(posToTest.x / UNITS_PER_SQUARE);
		y = (int)Mathf.Floor(posToTest.z / UNITS_PER_SQUARE);

		return (!IsOffTheBoard(x, y));
	}

	public bool GetPositionOfMouseOver(out Vector3 vecOut)
	{
		bool fFoundPosition = false;

		Ray rayCurrent; 
		// Camera.mainCamera is the legacy accessor for the camera tagged MainCamera. The ray
		// starts at the current mouse position on screen.
		rayCurrent = Camera.mainCamera.ScreenPointToRay(Input.mousePosition); 

		RaycastHit hit = new RaycastHit();
		
		// Every object on the board is on this layer
		const int layerBoardComponents = 1 << 8;
		
		// Casts up to 1000 units. On a hit the point is raised by 0.05 so it sits just above the
		// surface. On a miss, vecOut is zero and false is returned.
		if (Physics.Raycast(rayCurrent, out hit, 1000, layerBoardComponents))
		{
			vecOut = hit.point;
			vecOut.y += 0.05f;
			fFoundPosition = true;
		}
		else
		{
			vecOut = Vector3.zero;
		}

		return (fFoundPosition);
	}
	
	public int GetNewPieceID()
	{
		// Post-increment returns the current value and then advances the shared counter.
		return(idNextFree++);
	}

	//--------------------------------------------------------------------
	// Creation Functions
	//--------------------------------------------------------------------
	private void CreatePawnLauncher(int x, int y, Vector3 direction, int cPawnIn, PieceColor colorIn, PieceColor colorIn2)
	{
		GameObject gobjLauncherTmp;
		gobjLauncherTmp = (GameObject)Instantiate(prefabPawnLauncher);

		PawnLauncher pawnLauncherNew = (PawnLauncher)gobjLauncherTmp.GetComponent(typeof(PawnLauncher));

		// The launcher places itself from the square, the direction, the pawn count and the two
		// colours. The count is added to the puzzle total below, so two launchers of 3 make cPawn
		// 6.
		pawnLauncherNew.PlaceOnBoard(x, y, direction, cPawnIn, colorIn, colorIn2);
		
		cPawn += cPawnIn;
	}

	private void CreateKey(int x, int y)
	{
		GameObject gobjKeyTmp;
		gobjKeyTmp = (GameObject)Instantiate(prefabKey);

		Key keyNew = (Key)gobjKeyTmp.GetComponent(typeof(Key));

		keyNew.PlaceOnBoard(x, y);
		// Each created key adds one to cKey. DecrementKey lowers the count as keys are taken, and
		// GetKeyCount reports what is left.
		cKey++;
	}
	
	private void CreateChecker(int x, int y)
	{
		GameObject gobjCheckerTmp;
		gobjCheckerTmp = (GameObject)Instantiate(prefabChecker);

		Checker checkerNew = (Checker)gobjCheckerTmp.GetComponent(typeof(Checker));

		checkerNew.PlaceOnBoard(x, y);
	}

	private void CreateChecker(int x, int y, int x2, int y2)
	{
		GameObject gobjCheckerTmp;
		gobjCheckerTmp = (GameObject)Instantiate(prefabChecker);

		Checker checkerNew = (Checker)gobjCheckerTmp.GetComponent(typeof(Checker));

		// This overload passes a second square (x2, y2) to the checker along with the first.
		checkerNew.PlaceOnBoard(x, y, x2, y2);
	}

	private void CreateNPP(PieceType kind, PieceColor color, int x, int y)
	{
		GameObject gobjNPPTmp = null;

		// Any colour other than White, PieceColor.None included, uses the black prefabs.
		if (color == PieceColor.White)
		{
			switch (kind)
			{
			case PieceType.King:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabKingWhite);
		       	break;
			case PieceType.Queen:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabQueenWhite);
		       	break;
			case PieceType.Bishop:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabBishopWhite);
		       	break;
			case PieceType.Rook:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabRookWhite);
		       	break;
		    }
		}
		else
		{
			switch (kind)
			{
			case PieceType.King:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabKingBlack);
		       	break;
			case PieceType.Queen:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabQueenBlack);
		       	break;
			case PieceType.Bishop:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabBishopBlack);
		       	break;
			case PieceType.Rook:
		       	gobjNPPTmp = (GameObject)Instantiate(prefabRookBlack);
		       	break;
		    }
		}
		
		// A kind with no case leaves the object null. It is logged and nothing is placed.
		if (gobjNPPTmp == null)
		{
			Debug.Log("CreateNPP: Unhandled piece type requested");
		}
		else
		{
			NPP nppNew = (NPP)gobjNPPTmp.GetComponent(typeof(NPP));
	
		   	// The square, kind and colour go to PlaceOnBoard through the NPP component, whichever
		   	// prefab supplied it.
		   	nppNew.PlaceOnBoard(kind, color, x, y);
		}	 
	}

	private void CreateGoal(int x, int y, PieceColor colorIn, bool fLid)
	{
		GameObject gobjGoalTmp;
		// None picks the neutral goal and White the white one. Every other value, Black included,
		// falls to the default black prefab.
		switch (colorIn)
		{
		case PieceColor.None:
	       	gobjGoalTmp = (GameObject)Instantiate(prefabGoal);
	       	break;
		case PieceColor.White:
	       	gobjGoalTmp = (GameObject)Instantiate(prefabGoalWhite);
	       	break;
		default: // Black
	       	gobjGoalTmp = (GameObject)Instantiate(prefabGoalBlack);
	       	break;
	    }
		Goal goalNew = (Goal)gobjGoalTmp.GetComponent(typeof(Goal));

		goalNew.PlaceOnBoard(x, y, colorIn, fLid);
	}

	private void CreateArrowPool(Arrow.ArrowType type, int numArrows)
	{
		// Every level case calls this for all three types, 0 included, so each pool is set up
		// again when a level is first built. The slot must already hold the object bound by
		// InitArrowPools.
		int i = ArrowTypeToIndex(type);
		ArrowPool newPool = (ArrowPool) aArrowPool[i].GetComponent(typeof(ArrowPool));
		newPool.Setup(numArrows, type);
	}

	public void ReturnArrowToPool(Arrow.ArrowType type)
	{
		int i = ArrowTypeToIndex(type);
		ArrowPool pool = (ArrowPool) aArrowPool[i].GetComponent(typeof(ArrowPool));
		// Returning an arrow adds one to its pool, refreshes all three counters on screen, and
		// ends any drag, which leaves the state paused.
		pool.cArrow++;
		UpdateArrowCounts();
		StopDragging();
	}

	public Arrow GetArrowAtPos(int x, int y)
	{
		Arrow arrowOut = null;
		// x and y index the grid directly, so they must lie between 0 and sizeBoard - 1.
		GameObject gobjArrow = aarrowPlaced[x, y];
		if (gobjArrow != null)
		{
			arrowOut = (Arrow) gobjArrow.GetComponent(typeof(Arrow));
		}
		return arrowOut;
	}

	public void DecrementPawn()
	{
		// Raises the lost count and refreshes the display. cPawn, the total, is left unchanged.
		cPawnLost++;
		UpdatePawnCounts();
	}
	public void IncrementSafePawn()
	{
		cPawnSaved++;
		UpdatePawnCounts();
		// A win needs saved to equal the total. With one launcher of 5, LevelWon is called when
		// the fifth pawn arrives. Lost pawns never count towards this.
		if (cPawn == cPawnSaved)
		{
			Globals.controller.LevelWon();
		}
	}

	public void DecrementKey()
	{
		// ResetPuzzle zeroes this count, so keys taken in one run don't carry over to the next.
		cKey--;
	}
	public int GetKeyCount()
	{
		return cKey;
	}

	public void UpdatePawnCounts()
	{
		GameObject gobjGuiCount;
		GUIText guitext;
		
		// Both GUI objects are found by name on every call, so they must exist in the scene
		// whenever counts change, including during ResetPuzzle.
		gobjGuiCount = GameObject.Find("guiNumLost");
		guitext = (GUIText) gobjGuiCount.GetComponent( typeof(GUIText));
		guitext.text = string.Format("{0}", cPawnLost);

		gobjGuiCount = GameObject.Find("guiNumSafe");
		guitext = (GUIText) gobjGuiCount.GetComponent( typeof(GUIText));
		guitext.text = string.Format("{0}", cPawnSaved);
	}

	public void UpdateArrowCounts()
	{
		for (int i = 0; i < cArrowPool; i++)
		{
			GameObject gobjArrowPool = aArrowPool[i];
			// Each pool object needs an ArrowPool component with its guitext set. The pools are
			// visited in index order.
			ArrowPool arrowpool = (ArrowPool) gobjArrowPool.GetComponent( typeof(ArrowPool) );
			int cArrow = arrowpool.cArrow;
			// A GUIText whose text is null is left untouched. Any other text, an empty one
			// included, is overwritten with the count.
			if (arrowpool.guitext.text != null)
			{
				arrowpool.guitext.text = string.Format("{0}", cArrow);
			}
		}
	}

	//--------------------------------------------------------------------
	// Helper Functions
	//--------------------------------------------------------------------
	private int ArrowTypeToIndex(Arrow.ArrowType type)
	{
		return (int)type; // because the enum starts at zero.
	}
	
	//--------------------------------------------------------------------
	// State Machine Callbacks
	//--------------------------------------------------------------------
	public void SelectArrow(GameObject arrowSelectedIn)
	{
		// The given object must carry an Arrow component. Nothing here clears the previous
		// selection's highlight, which is why Update calls UnselectArrow first.
		arrowSelected = (Arrow) arrowSelectedIn.GetComponent(typeof (Arrow));
		arrowSelected.SetSelected(true);
	}
	
	public void UnselectArrow()
	{
		if (arrowSelected != null)
		{
			if (IsDragging()) // IMPORTANT NOTE: ARROW HAS TO BE DELETED IF IT IS BEING DRAGGED!!!
			{
				// ReturnArrowToPool also ends the drag, so the state is already paused when the
				// arrow is destroyed and the reference is cleared below.
				ReturnArrowToPool(arrowSelected.type);
				Destroy(arrowSelected.gameObject);
			}
			else
			{
				// A placed arrow only loses its highlight and stays in the grid.
				arrowSelected.SetSelected(false);
			}
			arrowSelected = null;
		}
	}
	
	public bool PlaceArrow(GameObject gobjArrow, int x, int y)
	{
		// An occupied square refuses the arrow and returns false. The drag and the selection are
		// left as they were.
		GameObject gobjExistingArrow = aarrowPlaced[x, y];
		if (gobjExistingArrow != null)
		{
			return false;
		}
		else
		{
			// Snaps the arrow to the centre of the square at height 0 and records it in the grid.
			gobjArrow.transform.position = Globals.board.PosFromXY(x, y);
			aarrowPlaced[x, y] = gobjArrow;

			// The placed arrow becomes the selection. StopDragging then sets paused, so Update can
			// handle the next click.
			SelectArrow(gobjArrow);
			
			StopDragging();
			
			return true;
		}
	}
	
	public void PickupArrow(Arrow arrowIn, int x, int y)
	{
		// The highlight is removed before the drag starts. The square is emptied, so this arrow or
		// another can be placed there again.
		arrowIn.SetSelected(false);
		arrowIn.StartDragging();
		aarrowPlaced[x, y] = null;
		StartDragging(arrowIn);
		
		// In case they paused then tried to pick up an arrow to rearrange the board, let's help them out
		// by rewinding it automatically, then waiting for them to hit play
		Globals.controller.SetControlsRewindOnly();
	}
	
	public bool ChangedIsPlaying(bool fPlaying)
	{
		bool fSuccess = false;
		// Starting play first clears the hand. An arrow still being dragged goes back to its pool
		// and is destroyed, and a selected arrow is unselected. Only this branch returns true;
		// pausing just sets paused and returns false.
		if (fPlaying)
		{
			if (IsDragging())
			{
				// They dropped on an illegal space (off the board)
				ReturnArrowToPool(arrowSelected.type);
				// ReturnArrowToPool has already set paused here. The assignment below overrides it
				// with playing.
				Destroy(arrowSelected.gameObject);
			}
			else if (arrowSelected != null)
			{
				// If they have an arrow selected unselect it here
				UnselectArrow();
			}
			state = GameState.playing;
			fSuccess = true;
		}
		else
		{
			state = GameState.paused;
		}
		return fSuccess;
	}
	
	public void SetSelectAlreadyHandled()
	{
		// Makes Update ignore the next Select press.
		fSelectAlreadyHandled = true;
	}
	
	//--------------------------------------------------------------------
	// Modal dialog alpha code
	//--------------------------------------------------------------------
	public void ShowEOLDialog(string msg)
	{
		// Instantiate the prefab, find the guiText inside it, and change its Strings
		eolDialog = (GameObject)Instantiate(guiDlgEOL);
		
		// msg must not be null, because its Length is read. An empty message keeps the text the
		// prefab already holds.
		if (msg.Length != 0)
		{
			// The instantiated prefab must have a child named dlgMsg. If that child has no
			// GUIText, the message is not written.
			Transform tfmDlgMsg = eolDialog.transform.FindChild("dlgMsg");
			GUIText guitext = (GUIText) (tfmDlgMsg.gameObject.GetComponent(typeof(GUIText)));
			if (guitext != null)
			{
				guitext.text = msg;
			}
		}
	}
	public void DismissEOLDialog()
	{
		// Clearing the field is what makes IsDialogShowing false again.
		Destroy(eolDialog);
		eolDialog = null;
	}
	
	public void ShowTutorialDialog()
	{
		// Instantiate the prefab, find the guiText inside it, and change its Strings
		tutDialog = (GameObject)Instantiate(guiDlgTutorial);

		// strTutorialMsg is set only by ResetPuzzle, and only for levels 1 to 9 on a first build.
		// On any other level it still holds the last text set, or null if none was.
		Transform tfmDlgMsg = tutDialog.transform.FindChild("dlgMsg");
		GUIText guitext = (GUIText) (tfmDlgMsg.gameObject.GetComponent(typeof(GUIText)));
		if (guitext != null)
		{
			guitext.text = strTutorialMsg;
		}
	}
	public void DismissTutorialDialog()
	{
		Destroy(tutDialog);
		tutDialog = null;
	}
	public bool IsDialogShowing()
	{
        // Either dialog counts. Update ignores board clicks while this is true.
        return (tutDialog != null || eolDialog != null);
	}
	
	//--------------------------------------------------------------------
	// Puzzle Setup
	//--------------------------------------------------------------------
	public bool ResetPuzzle(bool fFirstTime)
	{
		// Stays true unless the level number has no case below.
		bool fKnowLevel = true;

		// Destroy all existing objects
		GameObject[] goList = GameObject.FindGameObjectsWithTag("resetsWithPuzzle");
		// Puzzle-scoped objects are removed on every reset. Destroy takes effect at the end of the
		// frame, so these objects still exist while the new layout is being created.
		foreach (GameObject go in goList)
		{
			Destroy(go);
		}

		// Pool of arrows is constant for a level,
		// but the pool of pawns, keys resets w/ each puzzle
		// Reminder to stay consistent about where you do your
		// initial Find() and UpdateArrowCounts calls etc.
		if (fFirstTime)
		{
			// Level-scoped objects are cleared only on a first build, the same condition under
			// which the arrow pools are set up.
			GameObject[] goList2 = GameObject.FindGameObjectsWithTag("resetsWithLevel");
			foreach (GameObject go in goList2)
			{
				Destroy(go);
			}
		}

		// The counters are zeroed before the layout is rebuilt, because CreatePawnLauncher and
		// CreateKey add to them.
		cPawnSaved = 0;
		cPawnLost = 0;
		cPawn = 0;
		cKey = 0;
		// Shows 0 lost and 0 saved straight away.
		UpdatePawnCounts();
		
		// Each case builds one fixed layout of launchers, goals, checkers, chess pieces and keys.
		// On a first build it also sets the three arrow pools and refreshes their counters.
		switch(Globals.controller.GetCurrentLevel())
		{
		case  100: // 2.3
			// One launcher of five pawns, so this puzzle is won when the fifth pawn is saved. The
			// launcher and goal sit at -1 and 8, just off the 8 x 8 grid.
			CreatePawnLauncher(-1, 4, Vector3.right, 5, PieceColor.White, PieceColor.White);
			CreateGoal(8, 4, PieceColor.None, false);
			CreateNPP(PieceType.Rook, PieceColor.Black, 2, 7);
			CreateNPP(PieceType.Rook, PieceColor.Black, 4, 0);
			CreateNPP(PieceType.Rook, PieceColor.Black, 6, 7);
			CreateChecker(2, 2);
			CreateChecker(4, 5);
			CreateChecker(6, 2);
			if (fFirstTime)
			{
				// Pools are set only on a first build. A plain reset leaves the pool counts as
				// they are.
				CreateArrowPool(Arrow.ArrowType.green, 9);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
			break;
			
		case -101: // 2.4
			// Two launchers of 8 give cPawn 16, and each colour has its own goal.
			CreatePawnLauncher(-1, 3, Vector3.right, 8, PieceColor.White, PieceColor.White);
			CreatePawnLauncher(4, -1, Vector3.forward, 8, PieceColor.Black, PieceColor.Black);
			CreateGoal(8, 3, PieceColor.White, false);
			CreateGoal(4, 8, PieceColor.Black, false);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 6);
				CreateArrowPool(Arrow.ArrowType.white, 6);
				UpdateArrowCounts();
			}
			break;
			
		case  101: // 2.5
			CreatePawnLauncher(6, 8, Vector3.back, 6, PieceColor.White, PieceColor.Black);
	       	CreateGoal(0, -1, PieceColor.None, false); // Need to show the goal onscreen
	       	CreateChecker(2, 7, 2, 6);
	       	CreateChecker(2, 5, 2, 4);
	       	CreateChecker(2, 3, 2, 2);
	       	CreateChecker(1, 2, 0, 2);
	       	CreateChecker(2, 2, 3, 2);
	       	CreateChecker(4, 2, 5, 2);
	       	CreateChecker(6, 2, 7, 2);
	       	CreateChecker(2, 0, 2, 1);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 5);
				CreateArrowPool(Arrow.ArrowType.white, 5);
				UpdateArrowCounts();
			}
			break;
			
		case  102: // 3.3
			CreatePawnLauncher(0, 8, Vector3.back, 5, PieceColor.White, PieceColor.White);

	       	// Create keys
	       	CreateKey(1, 5);
	       	CreateKey(5, 5);
	       	CreateKey(2, 4);
	       	CreateKey(3, 3);
	       	CreateKey(6, 3);
	       	CreateKey(2, 2);
	       	CreateKey(4, 2);
			
	       	// Seven keys were created just above, so cKey is 7 when this lidded goal is placed.
	       	CreateGoal(8, 1, PieceColor.None, true);

	       	// Create checkers
	       	CreateChecker(1, 6);
	       	CreateChecker(3, 6);
	       	CreateChecker(5, 6);
	       	CreateChecker(1, 4);
	       	CreateChecker(3, 4);
	       	CreateChecker(5, 4);
	       	CreateChecker(1, 2);
	       	CreateChecker(3, 2);
	       	CreateChecker(5, 2);

	       	CreateChecker(3, 5);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 11);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;
			
		case -104: // 3.4
	       	CreatePawnLauncher(7, 8, Vector3.back, 8, PieceColor.White, PieceColor.White);
			CreateGoal(3, -1, PieceColor.None, false);
	       	CreateNPP(PieceType.Bishop, PieceColor.White, 0, 3);
	       	CreateNPP(PieceType.Rook, PieceColor.Black, 1, 0);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 6);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;
			
		case -105: // 3.5
	       	CreatePawnLauncher(-1, 0, Vector3.right, 8, PieceColor.White, PieceColor.White);
			CreateGoal(-1, 2, PieceColor.None, false);
			
	       	// Create Checkers
	       	CreateChecker(1, 4);
	       	CreateChecker(4, 1);
	       	CreateChecker(5, 3);
	       	CreateChecker(5, 6);
	       	CreateChecker(7, 5);
			
	       	CreateNPP(PieceType.King, PieceColor.Black, 0, 7);
	       	CreateNPP(PieceType.Bishop, PieceColor.Black, 2, 3);
	       	CreateNPP(PieceType.Rook, PieceColor.Black, 7, 3);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 12);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;

		case -106: // 3.6
	       	CreatePawnLauncher(-1, 3, Vector3.right, 8, PieceColor.White, PieceColor.Black);
	       	// Lidded goal with two keys below, so cKey ends at 2 for this layout.
	       	CreateGoal(8, 3, PieceColor.None, true);

	       	// Create Checkers
	       	CreateChecker(4, 1);
	       	CreateChecker(4, 3);
	       	CreateChecker(4, 5);
	       	CreateChecker(5, 2, 5, 1);
	       	CreateChecker(5, 5, 5, 4);
			
	       	CreateKey(4, 2);
	       	CreateKey(4, 4);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 3);
				CreateArrowPool(Arrow.ArrowType.black, 3);
				CreateArrowPool(Arrow.ArrowType.white, 3);
				UpdateArrowCounts();
			}
	       	break;

		case 103: // 4.2
	       	CreatePawnLauncher(1, 8, Vector3.back, 5, PieceColor.White, PieceColor.None);
	       	// Two launchers of 5 give cPawn 10. The two keys after them make cKey 2.
	       	CreatePawnLauncher(2, 8, Vector3.back, 5, PieceColor.White, PieceColor.None);
	       	CreateKey(4, 3);
	       	CreateKey(5, 3);
	       	CreateGoal(5, -1, PieceColor.None, true);

	       	CreateNPP(PieceType.Rook, PieceColor.Black, 2, 3);
	       	CreateChecker(1, 4);
	       	CreateChecker(2, 4);
	       	CreateChecker(3, 4, 3, 3);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 9);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;

		case 104: // 4.3
	       	CreatePawnLauncher(4, 8, Vector3.back, 6, PieceColor.White, PieceColor.Black);
	       	CreateKey(0, 0);
	       	CreateKey(0, 7);
	       	CreateKey(7, 0);
	       	CreateKey(7, 7);
	       	CreateGoal(4, -1, PieceColor.None, true);

	       	CreateNPP(PieceType.King, PieceColor.White, 1, 1);
	       	CreateNPP(PieceType.King, PieceColor.Black, 1, 6);
	       	CreateNPP(PieceType.King, PieceColor.White, 6, 6);
	       	CreateNPP(PieceType.King, PieceColor.Black, 6, 1);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 9);
				CreateArrowPool(Arrow.ArrowType.white, 9);
				UpdateArrowCounts();
			}
	       	break;

		case 105: // 4.4
	       	CreatePawnLauncher(2, 8, Vector3.back, 5, PieceColor.White, PieceColor.None);
			CreateKey(5, 3);
	       	CreateKey(6, 3);
	       	CreateGoal(8, 3, PieceColor.None, true);

	       	CreateNPP(PieceType.Rook, PieceColor.Black, 1, 3);
	       	CreateNPP(PieceType.King, PieceColor.White, 0, 1);
	       	CreateChecker(2, 4, 2, 3);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 9);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;

		case 106: // 4.5
	       	CreatePawnLauncher(-1, 3, Vector3.right, 4, PieceColor.Black, PieceColor.Black);
	       	CreateGoal(8, 3, PieceColor.None, false);

	       	CreateNPP(PieceType.Rook, PieceColor.Black, 2, 2);
	       	CreateNPP(PieceType.Rook, PieceColor.White, 6, 7);
	       	CreateNPP(PieceType.Rook, PieceColor.White, 5, 0);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 9);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       break;
		   
		case 107: // 5.1
	       	CreatePawnLauncher(3, 8, Vector3.back, 3, PieceColor.None, PieceColor.Black);
	       	// Two launchers of 3 give cPawn 6. The three keys below make cKey 3.
	       	CreatePawnLauncher(2, 8, Vector3.back, 3, PieceColor.White, PieceColor.None);

	       	// Goal
	       	CreateGoal(8, 5, PieceColor.None, true);

	       	// Checkers
	       	CreateChecker(2, 3);
	       	CreateChecker(5, 3);
	       	CreateChecker(1, 2, 0, 2);
	       	CreateChecker(7, 2, 6, 2);
	       	CreateChecker(4, 2);
	       	CreateChecker(1, 1);
	       	CreateChecker(2, 1);
	       	CreateChecker(6, 1);

	       	// Keys
	       	CreateKey(2, 2);
	       	CreateKey(0, 0);
	       	CreateKey(7, 0);
			
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 14);
				CreateArrowPool(Arrow.ArrowType.white, 10);
				UpdateArrowCounts();
			}
	       	break;
			
		case 109: // 5.3
	       	CreatePawnLauncher(3, 8, Vector3.back, 4, PieceColor.White, PieceColor.None);

	       	CreateGoal(3, -1, PieceColor.None, false);

	       	// Checkers
	       	CreateChecker(0, 6, 1, 6);
	       	CreateChecker(2, 6, 3, 6);
	       	CreateChecker(5, 6, 4, 6);
	       	CreateChecker(6, 6, 7, 6);
	       	CreateChecker(1, 5, 0, 5);
	       	CreateChecker(3, 5, 2, 5);
	       	CreateChecker(5, 5, 6, 5);
	       	CreateChecker(0, 4, 1, 4);
	       	CreateChecker(3, 4, 2, 4);
	       	CreateChecker(4, 4, 4, 5);
	       	CreateChecker(6, 4, 5, 4);
	       	CreateChecker(7, 4, 7, 5);
	       	CreateChecker(1, 3, 0, 3);
	       	CreateChecker(2, 3, 3, 3);
	       	CreateChecker(5, 3, 4, 3);
	       	CreateChecker(7, 3, 6, 3);
	       	CreateChecker(1, 2, 0, 2);
	       	CreateChecker(4, 2, 5, 2);
	       	CreateChecker(6, 2, 7, 2);
	       	CreateChecker(3, 1, 3, 2);
	       	CreateChecker(4, 0, 4, 1);
	       	CreateChecker(5, 1, 6, 1);
	       	CreateChecker(5, 0, 6, 0);

			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 8);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;
			
		case -113: // 5.4
			CreatePawnLauncher(3, 8, Vector3.back, 8, PieceColor.Black, PieceColor.Black);

	       	CreateGoal(4, -1, PieceColor.None, false);

	       	CreateNPP(PieceType.King, PieceColor.Black, 3, 4);
	       	CreateNPP(PieceType.Rook, PieceColor.White, 0, 3);
	       	CreateNPP(PieceType.Rook, PieceColor.White, 7, 2);
	       	CreateNPP(PieceType.Rook, PieceColor.White, 0, 1);
			if (fFirstTime)
			{
				// Twenty green arrows, the largest pool given in any case here.
				CreateArrowPool(Arrow.ArrowType.green, 20);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;
			
		case -114: // 5.5
			CreatePawnLauncher(1, 8, Vector3.back, 4, PieceColor.None, PieceColor.White);
			CreatePawnLauncher(6, 8, Vector3.back, 4, PieceColor.White, PieceColor.None);

	       	CreateGoal(3, -1, PieceColor.None, false);

	       	// Checkers
	       	CreateChecker(2, 4);
	       	CreateChecker(3, 4);
	       	CreateChecker(4, 4);
	       	CreateChecker(5, 4);
	       	CreateChecker(2, 3, 2, 2);
	       	CreateChecker(5, 3, 5, 2);
	       	CreateChecker(3, 2);
	       	CreateChecker(4, 2);

	       	CreateNPP(PieceType.Rook, PieceColor.Black, 4, 3);
	       	CreateNPP(PieceType.Bishop, PieceColor.Black, 3, 3);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 7);
				UpdateArrowCounts();
			}
	       	break;
			
		case 108: // 6.2
			CreatePawnLauncher(8, 3, Vector3.left, 5, PieceColor.White, PieceColor.White);
			CreateGoal(4, -1, PieceColor.None, true);
			
			CreateChecker(1, 4);
			CreateChecker(1, 2);
			CreateChecker(4, 6);

			CreateKey(1, 3);
			CreateKey(6, 0);

			CreateNPP(PieceType.Rook, PieceColor.White, 4, 3);
			CreateNPP(PieceType.Rook, PieceColor.Black, 2, 0);
			CreateNPP(PieceType.Rook, PieceColor.Black, 0, 6);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 13);
				UpdateArrowCounts();
			}
	       	break;
		
		case -116: // 6.1
			CreatePawnLauncher(3, 8, Vector3.back, 8, PieceColor.Black, PieceColor.White);
			CreateGoal(3, -1, PieceColor.None, false);
			
			CreateChecker(2, 7, 2, 6);
			CreateChecker(6, 7, 6, 6);
			CreateChecker(4, 6, 4, 7);
			CreateChecker(0, 5, 1, 5);
			CreateChecker(3, 5, 4, 5);
			CreateChecker(5, 5, 6, 5);
			CreateChecker(6, 4, 5, 4);
			CreateChecker(7, 4);
			CreateChecker(1, 3, 0, 3);
			CreateChecker(2, 3, 2, 4);
			CreateChecker(4, 3, 5, 3);
			CreateChecker(4, 2, 4, 1);
			CreateChecker(6, 2, 5, 2);
			CreateChecker(0, 1, 0, 2);
			CreateChecker(3, 1);
			CreateChecker(7, 1, 7, 2);
			CreateChecker(1, 0, 0, 0);
			CreateChecker(6, 0, 7, 0);

			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 1);
				CreateArrowPool(Arrow.ArrowType.black, 8);
				CreateArrowPool(Arrow.ArrowType.white, 8);
				UpdateArrowCounts();
			}
	       	break;

		case -117: // 6.3
			// A single launcher of 12 pawns, the largest count any one launcher gets in these
			// layouts.
			CreatePawnLauncher(8, 5, Vector3.left, 12, PieceColor.Black, PieceColor.White);
			CreateGoal(8, 1, PieceColor.None, true);
			
			CreateChecker(0, 7);
			CreateChecker(1, 6);
			CreateChecker(2, 5);
			CreateChecker(3, 4);
			CreateChecker(4, 3, 4, 4);
			CreateChecker(5, 2, 5, 3);
			CreateChecker(6, 1);
			CreateChecker(7, 0);
			
			CreateKey(2, 4);
			CreateKey(3, 3);
			CreateKey(4, 2);
			CreateKey(5, 1);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 1);
				CreateArrowPool(Arrow.ArrowType.black, 11);
				CreateArrowPool(Arrow.ArrowType.white, 11);
				UpdateArrowCounts();
			}
	       	break;

		case -118: // 6.4
			// Eight pawns, two coloured lidded goals and four keys, so cKey is 4.
			CreatePawnLauncher(0, -1, Vector3.forward, 8, PieceColor.Black, PieceColor.White);
			CreateGoal(8, 4, PieceColor.Black, true);
			CreateGoal(8, 1, PieceColor.White, true);
			
			CreateNPP(PieceType.King, PieceColor.Black, 2, 1);
			CreateNPP(PieceType.King, PieceColor.White, 2, 4);
			CreateNPP(PieceType.King, PieceColor.White, 6, 1);
			CreateNPP(PieceType.King, PieceColor.Black, 6, 4);
			
			CreateKey(2, 2);
			CreateKey(2, 3);
			CreateKey(6, 2);
			CreateKey(6, 3);
			
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 9);
				CreateArrowPool(Arrow.ArrowType.white, 9);
				UpdateArrowCounts();
			}
	       	break;

		case -119: // 6.5
			// Four launchers of one pawn each give cPawn 4, so all four must be saved to win.
			CreatePawnLauncher(-1, 3, Vector3.right, 1, PieceColor.Black, PieceColor.None);
			CreatePawnLauncher(4, -1, Vector3.forward, 1, PieceColor.None, PieceColor.Black);
			CreatePawnLauncher(8, 4, Vector3.left, 1, PieceColor.White, PieceColor.None);
			CreatePawnLauncher(3, 8, Vector3.back, 1, PieceColor.None, PieceColor.White);

			CreateGoal(-1, 0, PieceColor.White, false);
			CreateGoal(8, 7, PieceColor.Black, false);

			CreateChecker(0, 7);
			CreateChecker(1, 6);
			CreateChecker(2, 5, 3, 5);
			CreateChecker(5, 5, 4, 5);
			CreateChecker(2, 3, 2, 4);
			CreateChecker(3, 4, 3, 3);
			CreateChecker(4, 4, 4, 3);
			CreateChecker(5, 3, 5, 4);
			CreateChecker(2, 2, 3, 2);
			CreateChecker(4, 2, 5, 2);
			CreateChecker(6, 1);
			CreateChecker(7, 0);

			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 8);
				CreateArrowPool(Arrow.ArrowType.white, 8);
				UpdateArrowCounts();
			}
	       	break;
			
		case 110: // 7.1
			CreatePawnLauncher(6, 8, Vector3.back, 5, PieceColor.White, PieceColor.White);

			CreateGoal(2, -1, PieceColor.None, true);
			
			CreateChecker(5, 4);

			CreateKey(0, 7);
			CreateKey(7, 0);

			CreateNPP(PieceType.Rook, PieceColor.Black, 0, 4);
			CreateNPP(PieceType.Rook, PieceColor.Black, 0, 0);
			CreateNPP(PieceType.Rook, PieceColor.White, 2, 2);
			CreateNPP(PieceType.King, PieceColor.Black, 4, 1);

			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 11);
				UpdateArrowCounts();
			}
	       	break;
			
		case 111: // 7.3
			CreatePawnLauncher(3, 8, Vector3.back, 5, PieceColor.Black, PieceColor.None);
			CreatePawnLauncher(4, 8, Vector3.back, 5, PieceColor.White, PieceColor.None);
			
			CreateGoal(3, -1, PieceColor.Black, false);
			CreateGoal(4, -1, PieceColor.White, false);
			
			CreateNPP(PieceType.Rook, PieceColor.Black, 1, 5);
			CreateNPP(PieceType.Rook, PieceColor.Black, 6, 2);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 10);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
			}
	       	break;

		case -122: // 8.1
			// Two launchers of 2 give cPawn 4. Two lidded goals are placed, and the two keys below
			// make cKey 2.
			CreatePawnLauncher(-1, 1, Vector3.right, 2, PieceColor.Black, PieceColor.White);
			CreatePawnLauncher(-1, 2, Vector3.right, 2, PieceColor.Black, PieceColor.White);
			CreateGoal(2, -1, PieceColor.None, true);
			CreateGoal(8, 5, PieceColor.None, true);
			CreateChecker(4, 3, 5, 3);
			
			CreateNPP(PieceType.Bishop, PieceColor.Black, 0, 7);
			CreateNPP(PieceType.Bishop, PieceColor.White, 1, 7);
			CreateNPP(PieceType.King, PieceColor.Black, 4, 7);
			CreateKey(4, 6);

			CreateNPP(PieceType.King, PieceColor.White, 7, 7);
			CreateKey(7, 6);

			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 15);
				CreateArrowPool(Arrow.ArrowType.white, 15);
				UpdateArrowCounts();
			}
	       	break;

		case 112: // 8.2
			// Eight pawns, two coloured lidded goals and a single key, so cKey is 1.
			CreatePawnLauncher(5, 8, Vector3.back, 8, PieceColor.White, PieceColor.Black);
			CreateGoal(-1, 1, PieceColor.Black, true);
			CreateGoal(8, 1, PieceColor.White, true);
			CreateNPP(PieceType.Rook, PieceColor.Black, 3, 3);
			CreateChecker(0, 0);
			CreateChecker(0, 2);
			CreateKey(0, 1);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 4);
				CreateArrowPool(Arrow.ArrowType.black, 4);
				CreateArrowPool(Arrow.ArrowType.white, 4);
				UpdateArrowCounts();
			}
	       	break;

		case 113: // 8.3
			// Two launchers of 5 give cPawn 10, and each colour has its own goal on the opposite
			// edge.
			CreatePawnLauncher(-1, 2, Vector3.right, 5, PieceColor.White, PieceColor.White);
			CreatePawnLauncher(8, 6, Vector3.left, 5, PieceColor.Black, PieceColor.Black);
			CreateGoal(-1, 4, PieceColor.Black, false);
			CreateGoal(8, 4, PieceColor.White, false);
			CreateNPP(PieceType.Rook, PieceColor.Black, 5, 5);
			CreateNPP(PieceType.Rook, PieceColor.White, 2, 0);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 4);
				CreateArrowPool(Arrow.ArrowType.black, 4);
				CreateArrowPool(Arrow.ArrowType.white, 4);
				UpdateArrowCounts();
			}
	       	break;
		
		case 114: // 8.4
			CreatePawnLauncher(2, 8, Vector3.back, 8, PieceColor.White, PieceColor.Black);
			CreateGoal(2, -1, PieceColor.None, false);
			CreateNPP(PieceType.King, PieceColor.White, 4, 6);
			CreateNPP(PieceType.Rook, PieceColor.White, 7, 5);
			CreateNPP(PieceType.Rook, PieceColor.Black, 6, 4);
			CreateChecker(4, 3);
			CreateChecker(5, 3);
			CreateChecker(6, 3);
			CreateChecker(7, 3);
			CreateNPP(PieceType.King, PieceColor.Black, 4, 2);
			CreateNPP(PieceType.Rook, PieceColor.Black, 7, 1);
			CreateNPP(PieceType.Rook, PieceColor.White, 6, 0);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 6);
				CreateArrowPool(Arrow.ArrowType.black, 6);
				CreateArrowPool(Arrow.ArrowType.white, 6);
				UpdateArrowCounts();
			}
	       	break;
		
		case -126: // 9.1
			CreatePawnLauncher(5, 8, Vector3.back, 8, PieceColor.Black, PieceColor.White);
			CreateGoal(2, -1, PieceColor.None, false);
			
			CreateNPP(PieceType.Rook, PieceColor.Black, 3, 3);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 10);
				CreateArrowPool(Arrow.ArrowType.white, 10);
				UpdateArrowCounts();
			}
	       	break;
			
		case -127: // 9.2
			CreatePawnLauncher(2, 8, Vector3.back, 6, PieceColor.Black, PieceColor.None);
			CreatePawnLauncher(3, 8, Vector3.back, 8, PieceColor.White, PieceColor.None);

			CreateGoal(8, 3, PieceColor.None, false);

			CreateNPP(PieceType.Rook, PieceColor.White, 0, 3);
			CreateNPP(PieceType.Rook, PieceColor.White, 7, 0);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 5);
				CreateArrowPool(Arrow.ArrowType.black, 5);
				CreateArrowPool(Arrow.ArrowType.white, 5);
				UpdateArrowCounts();
			}
	       	break;
			
		case -128: // 9.3
			CreatePawnLauncher(-1, 3, Vector3.right, 8, PieceColor.White, PieceColor.White);
			// Two launchers of 8 give cPawn 16. This layout creates the only queen in any case.
			CreatePawnLauncher(-1, 4, Vector3.right, 8, PieceColor.Black, PieceColor.Black);

			CreateGoal(8, 4, PieceColor.None, true);
			CreateChecker(3, 5);
			CreateChecker(4, 5);

			CreateNPP(PieceType.Queen, PieceColor.Black, 4, 6);
			CreateNPP(PieceType.Rook, PieceColor.White, 2, 1);

			CreateKey(6, 1);
			CreateKey(6, 6);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 12);
				CreateArrowPool(Arrow.ArrowType.white, 12);
				UpdateArrowCounts();
			}
	       	break;

		case -129: // 9.4
			// Launchers of 1 and 8 give cPawn 9.
			CreatePawnLauncher(-1, 3, Vector3.right, 1, PieceColor.White, PieceColor.White);
			CreatePawnLauncher(4, 8, Vector3.back, 8, PieceColor.Black, PieceColor.Black);

			CreateGoal(-1, 4, PieceColor.None, true);
			CreateNPP(PieceType.Rook, PieceColor.Black, 0, 0);
			CreateNPP(PieceType.Rook, PieceColor.Black, 1, 0);
			CreateChecker(0, 1);
			CreateChecker(1, 1);

			CreateNPP(PieceType.Rook, PieceColor.Black, 7, 6);
			CreateNPP(PieceType.Rook, PieceColor.Black, 7, 7);

			CreateNPP(PieceType.King, PieceColor.White, 6, 1);

			CreateKey(7, 0);

			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 12);
				CreateArrowPool(Arrow.ArrowType.white, 12);
				UpdateArrowCounts();
			}
	       	break;
			
		//--------------------------------------------------------------------
		// FIRST SET OF THE LEVELS
		//--------------------------------------------------------------------
		case 1: // Tutorial 1
			// Tutorials use levels 1 to 9, so the title written below reads Tutorial 1 to Tutorial
			// 9.
			CreatePawnLauncher(-1, 4, Vector3.right, 4, PieceColor.White, PieceColor.White);
			CreateGoal(8, 4, PieceColor.None, false);
			if (fFirstTime)
			{
				// All three pools get 0 here, so this level has no arrows to place.
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
				// The text is only stored here. ShowTutorialDialog reads it when the dialog is
				// opened.
				strTutorialMsg = "Welcome to Pawns!" +
					"\n\n" +
					"Your mission is to get the pawns into their goal.\n" +
					"This tutorial will teach you how to play." +
					"\n\n" +
					"On this level the pawns will go straight into their goal.\n" +
					"Press the black triangle button below to start them \n" +
					"moving. You can also Pause, Rewind, and Fast Forward.\n" +
					"\n" +
					"Once all pawns are safe you will be taken to the next\n" +
					"level.";
			}
			break;

		case 2: // Tutorial 2
			CreatePawnLauncher(-1, 4, Vector3.right, 4, PieceColor.White, PieceColor.White);
			CreateGoal(8, 3, PieceColor.None, false);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 5);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
				strTutorialMsg = "PLACING ARROWS" +
					"\n\n" +
					"On this level the pawns will miss their goal unless\n" +
					"you tell them where to go.\n" +
					"Pawns will follow an arrow if they walk over it.\n" +
					"\n" +
					"Click on the striped arrow on the top left,\n" +
					"then click somewhere to place the arrow there.\n" +
					"Then pick a direction for the arrow.\n" +
					"\n" +
					"After an arrow is placed, you can click on it once to pick\n" +
					"a new direction, twice to pick it up.\n" +
					"\n" +
					"If a pawn falls off the edge, rewind the puzzle and\n" +
					"try again.";
			}
			break;

		case 3: // Tutorial 3
			CreatePawnLauncher(-1, 4, Vector3.right, 4, PieceColor.White, PieceColor.White);
			CreateGoal(8, 4, PieceColor.None, false);
			CreateChecker(4, 4);
			CreateChecker(2, 3);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 5);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
				strTutorialMsg = "OBSTACLES" +
					"\n\n" +
					"Direct the pawns around the obstacles to their goal.\n" +
					"\n" +
					"If a pawn hits a checker, rewind the puzzle to try again.\n" +
					"\n" +
					"Hint: If you add or remove arrows while the game is paused,\n" +
					"you must rewind the puzzle before you can press\n" +
					"the play button again.";
			}
			break;

		case 4: // Tutorial 4
			CreatePawnLauncher(-1, 4, Vector3.right, 4, PieceColor.White, PieceColor.White);
			CreateGoal(8, 3, PieceColor.None, true);
			CreateKey(3, 3);
			CreateKey(5, 5);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 8);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
				strTutorialMsg = "KEYS" +
					"\n\n" +
					"Tell the pawns to run over every key.\n" +
					"Once every key is gone, the goal will open\n" +
					"and the pawns can safely enter it.\n" +
					"\n" +
					"Hint: to remove an arrow from the board,\n" +
					"just pick it up, then drop it off the board.";
			}
			break;

		case 5: // Tutorial 5
			CreatePawnLauncher(-1, 4, Vector3.right, 4, PieceColor.White, PieceColor.White);
			// Two launchers of 4 start from opposite edges on row 4, so cPawn is 8 and both
			// colours share one goal.
			CreatePawnLauncher(8, 4, Vector3.left, 4, PieceColor.Black, PieceColor.Black);
			CreateGoal(4, 8, PieceColor.None, false);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 6);
				CreateArrowPool(Arrow.ArrowType.white, 6);
				UpdateArrowCounts();
				strTutorialMsg = "BLACK AND WHITE ARROWS" +
					"\n\n" +
					"All pawns follow the striped arrows.\n" +
					"But if the arrow is black, only black pawns\n" +
					"will follow it. White pawns only follow white arrows.\n" +
					"\n" +
					"Note: pawns that bump into each other are lost.\n" +
					"If this happens rewind the puzzle and try again.";
			}
			break;

		case 6: // Tutorial 6
			CreatePawnLauncher(8, 3, Vector3.left, 8, PieceColor.White, PieceColor.Black);
			// White and black goals sit on the left edge, and one launcher of 8 feeds both.
			CreateGoal(-1, 4, PieceColor.White, false);
			CreateGoal(-1, 2, PieceColor.Black, false);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 0);
				CreateArrowPool(Arrow.ArrowType.black, 6);
				CreateArrowPool(Arrow.ArrowType.white, 6);
				UpdateArrowCounts();
				strTutorialMsg = "BLACK AND WHITE GOALS" +
					"\n\n" +
					"If one goal is dark and the other light, then\n" +
					"the dark one will only accept black pawns.\n" +
					"White pawns must go the to lighter goal.";
			}
			break;

		case 7: // Tutorial 7
			CreatePawnLauncher(-1, 4, Vector3.right, 8, PieceColor.Black, PieceColor.Black);
			CreateGoal(8, 3, PieceColor.None, false);
			CreateNPP(PieceType.King, PieceColor.Black, 6, 5);
			CreateNPP(PieceType.King, PieceColor.White, 3, 3);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 8);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
				strTutorialMsg = "ENEMY CHESS PIECES" +
					"\n\n" +
					"When a pawn enters a square, enemy chess pieces\n" +
					"will try to capture it if they can legally move\n" +
					"onto that square.\n" +
					"\n" +
					"In this puzzle, black pawns must avoid moving\n" +
					"next to the white king.\n" +
					"\n" +
					"They can move next to the black king though,\n" +
					"because they are the same color.";
			}
			break;

		case 8: // Tutorial 8
			CreatePawnLauncher(8, 4, Vector3.left, 6, PieceColor.Black, PieceColor.Black);
			CreateGoal(-1, 3, PieceColor.None, false);
			CreateNPP(PieceType.Rook, PieceColor.White, 4, 6);
			CreateNPP(PieceType.King, PieceColor.Black, 3, 2);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 8);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
				strTutorialMsg = "FRIENDLY CHESS PIECES" +
					"\n\n" +
					"Now it gets tricky! The white rook will move to capture\n" +
					"any black pawn that crosses the middle of the board.\n" +
					"\n" +
					"However, if you can make the rook move through a space\n" +
					"protected by the black king, the king will capture\n" +
					"the rook!\n" +
					"\n" +
					"Move the pawns along the lower edge of the board.\n" +
					"This will force the white rook to move through the\n" +
					"spaces protected by the king.\n";
			}
			break;

		case 9: // Tutorial 9
			CreatePawnLauncher(8, 5, Vector3.left, 4, PieceColor.White, PieceColor.None);
			CreatePawnLauncher(8, 3, Vector3.left, 4, PieceColor.Black, PieceColor.None);
			CreateGoal(-1, 3, PieceColor.None, false);
			
			// Two-square checkers fill column 4 from row 0 to row 7.
			CreateChecker(4, 7, 4, 6);
			CreateChecker(4, 4, 4, 5);
			CreateChecker(4, 3, 4, 2);
			CreateChecker(4, 0, 4, 1);
			if (fFirstTime)
			{
				CreateArrowPool(Arrow.ArrowType.green, 8);
				CreateArrowPool(Arrow.ArrowType.black, 0);
				CreateArrowPool(Arrow.ArrowType.white, 0);
				UpdateArrowCounts();
				strTutorialMsg = "TIMING" +
					"\n\n" +
					"Some puzzles involve timing.\n" +
					"If a square is blocked some of the time\n" +
					"you may find that some pawns can get past and others can't.\n" +
					"\n" +
					"In this puzzle, find a path where your pawns\n" +
					"have the correct timing to pass through.";
			}
			break;

		default:
			// An unknown level builds nothing beyond the cleared board and its zeroed counters,
			// and false is returned.
			fKnowLevel = false;
			break;
		}

		string strProgress;
		// Levels below 100 get tutorial titles, and the rest are counted as puzzles from 100, so
		// 100 shows Puzzle 1 and 114 shows Puzzle 15. A negative level such as -101 takes the
		// first branch and reads Tutorial -101.
		if (Globals.controller.GetCurrentLevel() < 100)
		{
			strProgress = "Tutorial " + (Globals.controller.GetCurrentLevel());
		}
		else
		{
			strProgress = "Puzzle " + (Globals.controller.GetCurrentLevel() - 99);
		}
		// guiTitle must exist in the scene. guiText is the legacy shortcut to its GUIText.
		GameObject gobjGuiTitle = GameObject.Find("guiTitle");
		gobjGuiTitle.guiText.text = strProgress;
		
		// Can't think of a way to catch a 'victory' tap on the 'see tutorial' text
		// bottom right and then *not* do the action you want at the left of the screen.
		// So these flags need to hang around until your next click.
		fSelectAlreadyHandled = true;

		// The flag set just above lasts until the next press, so Update's selection logic ignores
		// the first click after any reset.
		return fKnowLevel;
	}
}
