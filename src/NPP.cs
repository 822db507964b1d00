using UnityEngine;

/// <summary>
/// A chess piece. BoardPlanner gives it a plan each time slice: where to move, when to set off and
/// arrive, and whether it is captured there. Plan times are in slices.
/// </summary>
public class NPP : MonoBehaviour
{
	public int id;
	public PieceType type;
	public PieceColor color;

	int x; // the square it stands on
	int y;
	int xEnd; // the square its plan ends on
	int yEnd;
	float timeStart;
	float timeReachDest;
	bool fDieAtDest = false;

	public void PlaceOnBoard(PieceType kind, PieceColor colorIn, int xIn, int yIn)
	{
		id = Globals.board.GetNewPieceID();
		type = kind;
		color = colorIn;
		x = xEnd = xIn;
		y = yEnd = yIn;
		transform.position = Globals.board.PosFromXY(x, y);
	}

	/// <summary>
	/// The square it will stand on when the current slice ends: its plan's end, or where it stands.
	/// </summary>
	public bool GetNextXY(out int xOut, out int yOut)
	{
		xOut = xEnd;
		yOut = yEnd;
		return !Globals.board.IsOffTheBoard(xOut, yOut);
	}

	public void AssignPlan(int xEndIn, int yEndIn, float timeStartIn, float timeReachDestIn, bool fDieAtDestIn, NPP nppKiller)
	{
		xEnd = xEndIn;
		yEnd = yEndIn;
		timeStart = timeStartIn;
		timeReachDest = timeReachDestIn;
		fDieAtDest = fDieAtDestIn;
	}

	void Update()
	{
		if (x == xEnd && y == yEnd && !fDieAtDest)
		{
			return;
		}
		float time = Globals.controller.GetTimeSlice() + Globals.controller.GetTimeSliceRemainder();
		if (time < timeReachDest)
		{
			float f0to1 = Mathf.Clamp01((time - timeStart) / (timeReachDest - timeStart));
			transform.position = Vector3.Lerp(Globals.board.PosFromXY(x, y), Globals.board.PosFromXY(xEnd, yEnd), f0to1);
		}
		else
		{
			x = xEnd;
			y = yEnd;
			transform.position = Globals.board.PosFromXY(x, y);
			if (fDieAtDest)
			{
				// Captured: it leaves a burst where it stood.
				fDieAtDest = false;
				Instantiate(Globals.board.prefabParticleBurstNPP, transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
		}
	}
}
