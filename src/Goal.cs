using UnityEngine;

/// <summary>
/// Takes the pawns of its colour, or of both colours if its colour is None. A goal with a lid stays
/// shut while any key is left. A pawn that reaches a shut goal or one of the other colour is lost.
/// </summary>
public class Goal : MonoBehaviour
{
	public PieceColor color = PieceColor.None;
	public bool fLid = false;

	public void PlaceOnBoard(int x, int y, PieceColor colorIn, bool fLidIn)
	{
		color = colorIn;
		fLid = fLidIn;
		transform.position = Globals.board.PosFromXY(x, y);
	}

	public bool IsOpen()
	{
		return !fLid || Globals.board.GetKeyCount() == 0;
	}

	void OnTriggerEnter(Collider other)
	{
		Pawn pawn = (Pawn)other.GetComponent(typeof(Pawn));
		if (pawn != null)
		{
			if (IsOpen() && (color == PieceColor.None || color == pawn.color))
			{
				pawn.SavePawn();
			}
			else
			{
				pawn.KillPawn();
			}
		}
	}
}
