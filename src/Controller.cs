using UnityEngine;

/// <summary>
/// Runs the puzzle's clock in time slices, answers the buttons and the text buttons' actions, and
/// moves from level to level.
/// </summary>
public class Controller : MonoBehaviour
{
	// Seconds a time slice lasts at normal speed
	public const float TIME_SLICE = 1.0f;
	// How many times faster time runs while Fast Forward is held
	public const float FAST_SPEED = 4.0f;

	// Static, so the level lasts across scene loads.
	static int levelCurrent = 1;
	float timeGame = 0.0f; // in slices since the puzzle's start
	float speed = 1.0f;
	bool fPlaying = false;
	bool fRewindOnly = false;
	int slicePlanned = -1;

	void Start()
	{
		Globals.Init();
		// Only the Game scene has a board.
		if (Globals.board)
		{
			Globals.board.CreateBoard(8, 8);
			if (levelCurrent < 100)
			{
				Globals.board.ShowTutorialDialog();
			}
		}
	}

	void LateUpdate()
	{
		if (fPlaying)
		{
			// Pieces step into a new slice in their Update, so the slice is planned after them.
			if (GetTimeSlice() != slicePlanned)
			{
				slicePlanned = GetTimeSlice();
				BoardPlanner planner = (BoardPlanner)Globals.board.GetComponent(typeof(BoardPlanner));
				planner.PreparePlanner();
				planner.Plan(slicePlanned, slicePlanned + 1);
			}
			timeGame += Time.deltaTime * speed / TIME_SLICE;
		}
	}

	//--------------------------------------------------------------------
	// Time
	//--------------------------------------------------------------------
	public int GetTimeSlice()
	{
		return (int)Mathf.Floor(timeGame);
	}
	public float GetTimeSliceRemainder()
	{
		return timeGame - GetTimeSlice();
	}
	public void SetFastSpeed()
	{
		speed = FAST_SPEED;
	}
	public void SetNormalSpeed()
	{
		speed = 1.0f;
	}
	public void ResetTime()
	{
		timeGame = 0.0f;
		slicePlanned = -1;
	}

	//--------------------------------------------------------------------
	// Play, pause and rewind
	//--------------------------------------------------------------------
	public bool IsPlaying()
	{
		return fPlaying;
	}
	public bool IsRewindOnly()
	{
		return fRewindOnly;
	}

	// Returns whether it paused or played. Play is refused while only rewind is allowed.
	public bool SetPause(bool fPause)
	{
		if (fPause != fPlaying)
		{
			return false;
		}
		if (fPause)
		{
			fPlaying = false;
			Globals.board.ChangedIsPlaying(false);
			return true;
		}
		if (fRewindOnly)
		{
			return false;
		}
		fPlaying = Globals.board.ChangedIsPlaying(true);
		return fPlaying;
	}

	// Changing an arrow after the puzzle has run stops it until Rewind. Before the first Play
	// arrows change freely.
	public void SetControlsRewindOnly()
	{
		if (timeGame > 0.0f)
		{
			SetPause(true);
			fRewindOnly = true;
		}
	}

	public bool Rewind()
	{
		SetPause(true);
		ResetTime();
		fRewindOnly = false;
		// The pieces are built afresh; the placed arrows stay.
		Globals.board.ResetPuzzle(false);
		return true;
	}

	public void DoClick()
	{
		AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
		audio.Play();
	}

	//--------------------------------------------------------------------
	// Levels: tutorials 1 to 9, then levels 100 on, shown as puzzles
	//--------------------------------------------------------------------
	public int GetCurrentLevel()
	{
		return levelCurrent;
	}

	public void LevelWon()
	{
		SetPause(true);
		Globals.board.ShowEOLDialog("");
	}

	//--------------------------------------------------------------------
	// Actions that text buttons send by name (GUITextButton.strAction)
	//--------------------------------------------------------------------
	void StartGame()
	{
		Application.LoadLevel("Game");
	}

	void NextLevel()
	{
		Globals.board.DismissEOLDialog();
		levelCurrent = (levelCurrent == 9) ? 100 : levelCurrent + 1;
		// After the last puzzle the next game starts at tutorial 1 again.
		if (levelCurrent >= 100 + Board.MAX_LEVEL)
		{
			levelCurrent = 1;
			Application.LoadLevel("MainMenu");
		}
		else
		{
			Application.LoadLevel("Game");
		}
	}

	void CloseTutorial()
	{
		Globals.board.DismissTutorialDialog();
	}

	void ShowTutorial()
	{
		if (levelCurrent < 100 && !Globals.board.IsDialogShowing())
		{
			SetPause(true);
			Globals.board.ShowTutorialDialog();
		}
	}
}
