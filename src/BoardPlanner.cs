/*
 * Predicts captures for computer-controlled pieces over one time window. PreparePlanner must run
 * first: it fills a board-sized grid with the square each checker, key, NPP and pawn is heading
 * for. Plan then searches that grid in depth levels, letting each NPP without a plan pick one
 * capture target, stepping planned NPPs a square at a time through the grid and recursing into
 * finer sub-windows so later captures react to earlier ones. NPPs captured by NPPs get death
 * entries, and the finished list goes back to each NPP through AssignPlan.
 */
using UnityEngine;
using System.Collections;

public sealed class BoardPlanner : MonoBehaviour
{
	/// <summary>
	/// One square's snapshot; a null grid entry means the square is empty. Only NPP and pawn
	/// entries carry a color.
	/// </summary>
	class SquareInfo
	{
		public GameObject gobj = null;
		public System.Type type = null;
		public bool fObstacle = false;
		public NPP npp = null;
		public PieceColor color = PieceColor.None;
		public bool fEnemyPawnWillArrive = false;
	}
	public BoardPlanner()
	{
	}
	/// <summary>
	/// Rebuilds the grid. Checkers, keys and NPPs are written in that order, so a later type
	/// overwrites an earlier one on a shared square. Pawns come last: a pawn heading for an NPP of
	/// another color only flags that square, a pawn may replace a key, and a pawn aimed at a
	/// checker, same-color NPP or another pawn is left out.
	/// </summary>
	public void PreparePlanner()
	{
		if( !Globals.board ) return;
		ainfo = new SquareInfo[Globals.board.sizeBoard,Globals.board.sizeBoard];
		
		Object[] ao = FindObjectsOfType(typeof(Checker));
		foreach( Object obj in ao )
		{
			Checker chk = (Checker)obj;
			int xx,yy;
			if( chk.GetNextXY(out xx, out yy) ) 
			{
				SetSquareContents(xx,yy, chk.gameObject, typeof(Checker));
			}
		}
		
		ao = FindObjectsOfType(typeof(Key));
		foreach( Object obj in ao )
		{
			Key keyy = (Key)obj;
			int xx,yy;
			if( keyy.GetNextXY(out xx, out yy) ) 
			{
				SetSquareContents(xx,yy, keyy.gameObject, typeof(Key));
			}
		}
		
		ao = FindObjectsOfType(typeof(NPP));
		foreach( Object obj in ao )
		{
			NPP npp = (NPP)obj;
			int xx,yy;
			if( npp.GetNextXY(out xx, out yy) ) 
			{
				SetSquareContents(xx,yy, npp.gameObject, typeof(NPP));
			}
		}
		
		ao = FindObjectsOfType(typeof(Pawn));
		foreach( Object obj in ao )
		{
			Pawn pawn = (Pawn)obj;
			int xx,yy;
			if( pawn.GetNextXY(out xx, out yy) ) 
			{
				if( ainfo[xx,yy] != null && ainfo[xx,yy].npp != null && 
					ainfo[xx,yy].color != pawn.color )
				{
					ainfo[xx,yy].fEnemyPawnWillArrive = true;
				}
				else if( (ainfo[xx,yy] == null) || ainfo[xx,yy].type == typeof(Key) ) // overlap existing key is ok
				{
					SetSquareContents(xx,yy, pawn.gameObject, typeof(Pawn));
				}
			}
		}

	}
	/// <summary>
	/// Runs the full search, then hands every resulting plan, death entries included, to its NPP
	/// with the shared start time.
	/// </summary>
	public void Plan(float timeStart, float timeEnd )
	{
		ArrayList aNPP = new ArrayList();
		Plan(ref aNPP, 0, timeStart, timeEnd);
		
		for( int q=0; q<aNPP.Count; q++ )
		{
			PlannedMove pm = (PlannedMove)aNPP[q];
			pm.npp.AssignPlan(pm.xEnd, pm.yEnd, timeStart, pm.timeReachDest, pm.fDieAtDest, pm.nppKiller);
		}
	}
	/// <summary>
	/// Handles one depth: adds new capture plans at this depth, then advances every plan of this
	/// depth one square per iteration. After each iteration that moved something, the next depth is
	/// searched over the half step before the current time, against the grid as it now stands. The
	/// loop ends on the first iteration that moves nothing, so a depth with no plans ends after one
	/// pass.
	/// </summary>
	public void Plan(ref ArrayList aNPP, int depth, float timeStart, float timeEnd )
	{
		// 8 is about max depth to know everything up to the last moment.
		if( depth > MAX_SEARCH_DEPTH ) return;
		
		int maxDistToCapture;
		FindActiveNPPsWhoCapture(ref aNPP, depth, timeStart, timeEnd, out maxDistToCapture);
		
		// are there any moves?
		bool fHaveMoves = true;
		float timeCurrent = timeStart;
		// maxDistToCapture is never below 1, so this cannot divide by zero. Example: window 0 to 1
		// with a longest capture of 4 gives steps of 0.25, and the first sub-window is 0.125 to
		// 0.25.
		float timeDistBetweenMoves = (timeEnd-timeStart)/(maxDistToCapture);
		while( fHaveMoves )
		{
			timeCurrent += timeDistBetweenMoves;

			fHaveMoves = false;
			for( int q=0; q<aNPP.Count; q++ )
			{			
				PlannedMove pm = (PlannedMove)aNPP[q];
				// execute move for the specified depth
				if( pm.depth == depth )
				{
					if( pm.xStart != pm.xEnd || pm.yStart != pm.yEnd )
					{
						int xx = pm.xStart + pm.xInc;
						int yy = pm.yStart + pm.yInc;
						// move planned NPP forward one square
						ainfo[xx,yy] = ainfo[pm.xStart,pm.yStart];
						ainfo[pm.xStart,pm.yStart] = null;
						pm.xStart = xx;
						pm.yStart = yy;
						// After the final step this holds the arrival time.
						pm.timeReachDest = timeCurrent;
						fHaveMoves = true;
					}
				}
			}

			if( fHaveMoves ) 
			{
				Plan(ref aNPP, depth+1, timeCurrent-timeDistBetweenMoves/2, timeCurrent);
			}
		}
	}
	/// <summary>
	/// Gives each NPP that has no plan and can capture a plan at this depth, unless its single
	/// target square is already some plan's end, so no two plans end on one square.
	/// maxDistToCapture becomes the longest straight-line distance, truncated: (2,5) to (2,1) gives
	/// 4, and (0,0) to (3,3) gives sqrt(18), also 4.
	/// </summary>
	void FindActiveNPPsWhoCapture(ref ArrayList aNPP, int depth, float timeSub, float timeSubEnd, out int maxDistToCapture)
	{
		maxDistToCapture = 1;
		if( depth > MAX_SEARCH_DEPTH ) return;
		
		for( int qx = 0; qx < Globals.board.sizeBoard; qx++)
		{
			for( int qy = 0; qy < Globals.board.sizeBoard; qy++)
			{
				if( ainfo[qx,qy] != null && ainfo[qx,qy].npp != null )
				{
					PlannedMove didPlan;
					bool fPlanned = FindExistingPlan(ref aNPP, ainfo[qx,qy].npp, out didPlan);

					int xCap, yCap;
					if( (!fPlanned) && CanCapture(qx, qy, out xCap, out yCap) )
					{
						PlannedMove existMove;
						bool fExists = FindExistingPlan(ref aNPP, xCap, yCap, out existMove );
						if( !fExists )
						{
							// add this to list of active NPPs
							PlannedMove pmm = new PlannedMove(ainfo[qx,qy].npp, depth, qx,qy, xCap, yCap);
							aNPP.Add(pmm);
							
							int dist = (int)Mathf.Sqrt( (qx-xCap)*(qx-xCap) + (qy-yCap)*(qy-yCap) );
							if( dist > maxDistToCapture ) maxDistToCapture = dist;
							// does NPP capture another NPP?
							if( ainfo[xCap,yCap] != null && ainfo[xCap,yCap].type == typeof(NPP) )
							{
								// add special move for NPP to die
								SetupFatalPlan(ref aNPP, ainfo[qx,qy].npp, ainfo[xCap,yCap].npp, xCap, yCap, timeSubEnd);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Marks nppTarget to die at (x,y) at timeDie. A target without a plan gets a depth -1 entry
	/// that stays on its square, which Plan never steps since depths start at 0. A target with a
	/// plan keeps it, but its end becomes (x,y), where the grid now shows it, and any plan whose
	/// killer was this target no longer ends in death.
	/// </summary>
	void SetupFatalPlan(ref ArrayList aNPP, NPP nppKiller, NPP nppTarget, int x, int y, float timeDie)
	{
		bool fAdd = false;
		PlannedMove pmm;
		if( !FindExistingPlan( ref aNPP, nppTarget, out pmm ) )
		{
			// add new move to list
			fAdd = true;
			pmm = new PlannedMove(ainfo[x,y].npp, -1, x, y, x, y);
		}
		else
		{
			// the target dies before it arrives, so its own victim lives
			foreach( PlannedMove pmVictim in aNPP )
			{
				if( pmVictim.nppKiller == nppTarget ) pmVictim.fDieAtDest = false;
			}
		}
		pmm.timeReachDest = timeDie;
		pmm.fDieAtDest = true;
		pmm.xEnd = x;
		pmm.yEnd = y;
		pmm.nppKiller = nppKiller;
		
		if( fAdd ) aNPP.Add(pmm);
	}
	/// <summary>
	/// Matches by NPP id; plan is null when nothing matches.
	/// </summary>
	bool FindExistingPlan(ref ArrayList aNPP, NPP nppTarget, out PlannedMove plan )
	{
		for( int q=0; q<aNPP.Count; q++ )
		{
			plan = (PlannedMove)aNPP[q];
			if( plan.npp.id == nppTarget.id )
			{
				// specified NPP already has a plan
				return true;
			}
		}
		plan = null;
		return false;
	}
	/// <summary>
	/// Matches any plan, death entries included, ending on this square.
	/// </summary>
	bool FindExistingPlan(ref ArrayList aNPP, int xTarget, int yTarget, out PlannedMove plan )
	{
		for( int q=0; q<aNPP.Count; q++ )
		{
			plan = (PlannedMove)aNPP[q];
			if( plan.xEnd == xTarget && plan.yEnd == yTarget )
			{
				// something might already be arriving here, try something else
				return true;
			}
		}
		plan = null;
		return false;
	}

	/// <summary>
	/// Returns at most one target in xEnd,yEnd, which stay -1 when none is found. Kings take the
	/// first enemy among the surrounding squares, by x then y; their own square never matches since
	/// its color is theirs. Rooks scan left, right, down, up; bishops scan diagonals; queens try
	/// diagonals only if rook lines find nothing. Each ray stops at the first target or obstacle,
	/// target tested first, so an enemy NPP is taken although NPPs block. Other types never
	/// capture.
	/// </summary>
	bool CanCapture(int xStartIn, int yStartIn, out int xEnd, out int yEnd)
	{
		bool fCapture = false;
		xEnd = -1;
		yEnd = -1;
		int xx, yy;
		
		SquareInfo sqStart = ainfo[xStartIn,yStartIn];
		
		// An NPP an enemy pawn will reach takes no target and stays on its square.
		if( sqStart.fEnemyPawnWillArrive )
		{
			xEnd = xStartIn;
			yEnd = yStartIn;
			return false;
		}
		// Kings
		if( sqStart.npp.type == PieceType.King )
		{
			// look for a treat on any square next to the king
			for( int qx=xStartIn-1; qx <= xStartIn+1; qx++ )
			{
				for( int qy=yStartIn-1; qy <= yStartIn+1; qy++ )
				{
					if( !Globals.board.IsOffTheBoard(qx,qy) &&
					    IsTastyTreat(qx,qy, sqStart.color))
					{
						xEnd = qx;
						yEnd = qy;
						return true;
					}					
				}
			}
		}
		
		// Rooks and rook-half-move Queens
		if( (sqStart.npp.type == PieceType.Rook) ||   
		    (sqStart.npp.type == PieceType.Queen )) // not handling half-move (remove from start exclusions)
		{
			bool fFoundTreat = false;
			xx = xStartIn;
			yy = yStartIn;
			// Look left
			xx = xStartIn-1;
			for( ; xx >= 0; xx-- )
			{	
				if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
				if( IsObstacle(xx,yy, sqStart.color) ) break;
			}
			// Look right
			if( !fFoundTreat )
			{
				xx = xStartIn+1;
				for( ; xx < Globals.board.sizeBoard; xx++ )
				{	
					if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
					if( IsObstacle(xx,yy, sqStart.color) ) break;
				}
			}
			// Look down
			if( !fFoundTreat )
			{
				xx = xStartIn;
				yy = yStartIn-1;
				for( ; yy >= 0; yy-- )
				{	
					if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
					if( IsObstacle(xx,yy, sqStart.color) ) break;
				}
			}
			// Look up 
			if( !fFoundTreat )
			{
				// xx still equals xStartIn from the downward scan.
				yy = yStartIn+1;
				for( ; yy < Globals.board.sizeBoard; yy++ )
				{	
					if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
					if( IsObstacle(xx,yy, sqStart.color) ) break;
				}
			}
			if( fFoundTreat )
			{
				xEnd = xx;
				yEnd = yy;
				return true;
			}
		}
		
		// Bishops and bishop-half-move Queens
		if( (sqStart.npp.type == PieceType.Bishop) ||   
		    (sqStart.npp.type == PieceType.Queen )) // not handling half-move
		{
			bool fFoundTreat = false;
			xx = xStartIn;
			yy = yStartIn;
			// Look left down
			xx = xStartIn-1;
			yy = yStartIn-1;
			for( ; xx >= 0 && yy >= 0; xx--, yy-- )
			{	
				if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
				if( IsObstacle(xx,yy, sqStart.color) ) break;
			}
			// Look right up
			if( !fFoundTreat )
			{
				xx = xStartIn+1;
				yy = yStartIn+1;
				for( ; xx < Globals.board.sizeBoard && yy < Globals.board.sizeBoard; xx++, yy++ )
				{	
					if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
					if( IsObstacle(xx,yy, sqStart.color) ) break;
				}
			}
			// Look down right
			if( !fFoundTreat )
			{
				yy = yStartIn-1;
				xx = xStartIn+1;
				for( ; yy >= 0 && xx < Globals.board.sizeBoard; yy--, xx++ )
				{	
					if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
					if( IsObstacle(xx,yy, sqStart.color) ) break;
				}
			}
			// Look up left
			if( !fFoundTreat )
			{
				yy = yStartIn+1;
				xx = xStartIn-1;
				for( ; yy < Globals.board.sizeBoard && xx >= 0; yy++, xx-- )
				{	
					if( IsTastyTreat(xx, yy, sqStart.color) ) { fFoundTreat = true; break; }
					if( IsObstacle(xx,yy, sqStart.color) ) break;
				}
			}
			if( fFoundTreat )
			{
				xEnd = xx;
				yEnd = yy;
				return true;
			}
		}
		
		
		return fCapture;
	}
	/// <summary>
	/// Only an enemy pawn or NPP qualifies; keys, checkers and uncolored entries never do.
	/// </summary>
	bool IsTastyTreat(int x, int y, PieceColor colorOfPredator)
	{
		bool fResult = (ainfo[x,y] != null) 
			&& (ainfo[x,y].type == typeof(Pawn) || ainfo[x,y].type == typeof(NPP)) 
			&& ainfo[x,y].color != colorOfPredator 
			&& ainfo[x,y].color != PieceColor.None;
		return fResult;
	}
	/// <summary>
	/// Checkers, every NPP and same-color pawns block a ray; keys and empty squares do not.
	/// </summary>
	bool IsObstacle(int x, int y, PieceColor colorNPP)
	{
		bool fResult = false;
		if( ainfo[x,y] != null )
		{
			fResult = (ainfo[x,y].type == typeof(Checker)) || 
				(ainfo[x,y].type == typeof(NPP)) || 
				(ainfo[x,y].type == typeof(Pawn) && ainfo[x,y].color == colorNPP);
		}
		return fResult;
	}
	int min(int a, int b)
	{
		if( a < b ) return a;
		return b;
	}
	int max(int a, int b)
	{
		if( a > b ) return a;
		return b;
	}
	int abs(int a)
	{
		if( a < 0 ) return -a;
		return a;
	}
	/// <summary>
	/// Writes one debug line listing each occupied square by type, x outer and y inner.
	/// </summary>
	public void Log()
	{
		string strResult = "";
		for( int x=0; x<Globals.board.sizeBoard; x++ )
		{
			for( int y=0; y<Globals.board.sizeBoard; y++ )
			{
				if( ainfo[x,y] != null )
				{
					if( ainfo[x,y].type == typeof(Pawn) ) 
					{
						strResult += " pawn(" + x.ToString() + "," + y.ToString() + ")";
					}
					else if( ainfo[x,y].type == typeof(NPP) )
					{
						strResult += " NPP(" + x.ToString() + "," + y.ToString() + ")";
					}
					else if( ainfo[x,y].type == typeof(Checker) )
					{
						strResult += " checker(" + x.ToString() + "," + y.ToString() + ")";
					}
					else if( ainfo[x,y].type == typeof(Key) )
					{
						strResult += " key(" + x.ToString() + "," + y.ToString() + ")";
					}
					else
					{
						strResult += " other(" + x.ToString() + "," + y.ToString() + ")";
					}
				}
			}
		}
		Debug.Log(strResult);
	}
	/// <summary>
	/// Replaces any earlier entry. NPPs and pawns take their color from the component on gobj;
	/// every other type is an uncolored obstacle.
	/// </summary>
	void SetSquareContents(int x, int y, GameObject gobj, System.Type type)
	{
		ainfo[x,y] = new SquareInfo();
		ainfo[x,y].gobj = gobj;
		ainfo[x,y].type = type;
		if( type == typeof(NPP) )
		{
			ainfo[x,y].npp = (NPP)gobj.GetComponent(typeof(NPP));
			ainfo[x,y].color = ainfo[x,y].npp.color;
		}
		else if( type == typeof(Pawn) )
		{
			Pawn pawn = (Pawn)gobj.GetComponent(typeof(Pawn));
			ainfo[x,y].color = pawn.color;
		}
		else
		{
			ainfo[x,y].fObstacle = true;
			ainfo[x,y].color = PieceColor.None;
		}
	}
	/// <summary>
	/// Depths 0 through 8 are searched, nine levels.
	/// </summary>
	const int MAX_SEARCH_DEPTH = 8;
	/// <summary>
	/// Null until PreparePlanner runs with a board present; Plan needs it filled.
	/// </summary>
	SquareInfo[,] ainfo = null; // [x,y]
}
