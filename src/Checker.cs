/*
 * Animates a board obstacle that sits on one square or shuttles between two, stepping with the
 * controller's time slices, and kills any pawn it touches. PlaceOnBoard must run before Update or
 * GetNextXY, since it creates the positions array.
 */
using UnityEngine;

public class Checker : MonoBehaviour
{
	Board board = null;
	Vector3[] apos;
	int cpos;
	int iposCurrent;
	int iposNext;
	int currentSlice;
	float WALK_REST_TIME;
	float WALK_HEIGHT;
	// Use this for initialization
	void Start ()
	{
		board = (Board)FindObjectOfType(typeof(Board));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A single-position checker never moves.
		if( cpos > 1 )
		{
			int timeSliceNew = Globals.controller.GetTimeSlice();
			float timeSliceRemainder = Globals.controller.GetTimeSliceRemainder();
		
			// handle time slices
			if( timeSliceNew != currentSlice ) 
			{
				// On a new slice, snap to the target and aim at the next position, wrapping so a
				// two-point checker goes back and forth.
				transform.position = apos[iposNext];
				iposCurrent = iposNext;
				iposNext++;
				if( iposNext >= cpos ) iposNext = 0;
				currentSlice = timeSliceNew;
			}

			// Leaves a rest at each end: with WALK_REST_TIME 0.2, remainders up to 0.08 clamp to 0
			// and from 0.88 on to 1.
			float walkRatio = timeSliceRemainder/(1f - WALK_REST_TIME) - WALK_REST_TIME/2f;
			// set position within slice
			float f0to1 = Mathf.Clamp01(walkRatio);
			transform.position = Vector3.Lerp(apos[iposCurrent], apos[iposNext], f0to1);
		
			// spaz jump
			float jumpHeight = Mathf.Sin(Mathf.PI * f0to1);
			transform.Translate( 0f, WALK_HEIGHT*jumpHeight, 0f );
		}
	}
	public void PlaceOnBoard(int x, int y)
	{
		transform.position = Globals.board.PosFromXY(x,y);
		transform.Translate( 0,0,0 );
		cpos = 1;
		apos = new Vector3[1];
		apos[0] = Globals.board.PosFromXY(x,y);
		iposNext = 0;
		iposCurrent = 0;
		currentSlice = Globals.controller.GetTimeSlice();
	}
	public void PlaceOnBoard(int x, int y, int x2, int y2)
	{
		board = (Board)FindObjectOfType(typeof(Board));
		transform.position = board.PosFromXY(x,y);
		transform.Translate( 0,1,0 );
		cpos = 2;
		apos = new Vector3[cpos];
		apos[0] = Globals.board.PosFromXY(x,y);
		apos[1] = Globals.board.PosFromXY(x2,y2);
		iposCurrent = 0;
		iposNext = 1;
		currentSlice = Globals.controller.GetTimeSlice();
	}

	void OnTriggerEnter(Collider other) 
	{
		Pawn pawn = (Pawn)other.GetComponent(typeof(Pawn));
		if( pawn != null ) pawn.KillPawn();
	}
	/// <summary>
	/// The square being moved toward, which BoardPlanner records as occupied.
	/// </summary>
	public bool GetNextXY(out int x, out int y)
	{
		return Globals.board.XYFromPosition(apos[iposNext], out x, out y);
	}
}
