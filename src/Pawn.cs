using UnityEngine;

/// <summary>
/// Walks one square each time slice, gliding within the slice, and turns on the arrows that it
/// follows. It is lost off the board, on another pawn, a checker or a chess piece.
/// </summary>
public class Pawn : MonoBehaviour
{
	public PieceColor color = PieceColor.White;

	Vector3 dir;
	int xCurrent;
	int yCurrent;
	int xNext;
	int yNext;
	int currentSlice;
	bool fGone = false; // lost or safe, and about to be removed

	public void PlaceOnBoard(int x, int y, Vector3 dirIn, PieceColor colorIn)
	{
		color = colorIn;
		dir = dirIn;
		xCurrent = x;
		yCurrent = y;
		xNext = x + (int)dir.x;
		yNext = y + (int)dir.z;
		currentSlice = Globals.controller.GetTimeSlice();
		transform.position = Globals.board.PosFromXY(x, y);
	}

	void Update()
	{
		int timeSliceNew = Globals.controller.GetTimeSlice();
		if (timeSliceNew != currentSlice)
		{
			// A new slice: the pawn stands on the square that it walked to.
			currentSlice = timeSliceNew;
			xCurrent = xNext;
			yCurrent = yNext;
			// A goal takes the pawn before it gets there, so off the board it is lost.
			if (Globals.board.IsOffTheBoard(xCurrent, yCurrent))
			{
				KillPawn();
				return;
			}
			Arrow arrow = Globals.board.GetArrowAtPos(xCurrent, yCurrent);
			if (arrow != null && (arrow.type == Arrow.ArrowType.green ||
				(arrow.type == Arrow.ArrowType.white && color == PieceColor.White) ||
				(arrow.type == Arrow.ArrowType.black && color == PieceColor.Black)))
			{
				dir = arrow.dir;
			}
			xNext = xCurrent + (int)dir.x;
			yNext = yCurrent + (int)dir.z;
		}
		transform.position = Vector3.Lerp(Globals.board.PosFromXY(xCurrent, yCurrent), Globals.board.PosFromXY(xNext, yNext), Globals.controller.GetTimeSliceRemainder());
	}

	/// <summary>
	/// Reports the square being walked to, not the current one.
	/// </summary>
	public bool GetNextXY(out int x, out int y)
	{
		x = xNext;
		y = yNext;
		return !Globals.board.IsOffTheBoard(x, y);
	}

	public void KillPawn()
	{
		if (!fGone)
		{
			fGone = true;
			Globals.board.DecrementPawn();
			Destroy(gameObject);
		}
	}

	public void SavePawn()
	{
		if (!fGone)
		{
			fGone = true;
			Destroy(gameObject);
			Globals.board.IncrementSafePawn();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Bumping into another pawn (both are lost) or a chess piece
		if (other.GetComponent(typeof(Pawn)) != null || other.GetComponent(typeof(NPP)) != null)
		{
			KillPawn();
		}
	}
}
