using UnityEngine;

/// <summary>
/// Launches pawns from its square, mostly one square off the board: one slot each time slice, the
/// two colours in turn, until cPawn pawns are out.
/// </summary>
public class PawnLauncher : MonoBehaviour
{
	public GameObject prefabPawn;

	int x;
	int y;
	Vector3 dir;
	int cPawn;
	int cPawnLaunched = 0;
	PieceColor[] acolorSlot = new PieceColor[2];
	int islot = 0;
	int currentSlice = -1;

	public void PlaceOnBoard(int xIn, int yIn, Vector3 direction, int cPawnIn, PieceColor colorIn, PieceColor colorIn2)
	{
		x = xIn;
		y = yIn;
		dir = direction;
		cPawn = cPawnIn;
		acolorSlot[0] = colorIn;
		acolorSlot[1] = colorIn2;
		transform.position = Globals.board.PosFromXY(x, y);
	}

	void Update()
	{
		int timeSliceNew = Globals.controller.GetTimeSlice();
		if (timeSliceNew != currentSlice && cPawnLaunched < cPawn)
		{
			currentSlice = timeSliceNew;
			PieceColor color = acolorSlot[islot];
			islot = 1 - islot;
			// A slot of colour None stays empty.
			if (color != PieceColor.None)
			{
				GameObject gobjPawn = (GameObject)Instantiate(prefabPawn);
				Pawn pawn = (Pawn)gobjPawn.GetComponent(typeof(Pawn));
				pawn.PlaceOnBoard(x, y, dir, color);
				cPawnLaunched++;
			}
		}
	}
}
