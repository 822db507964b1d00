/// <summary>
/// One NPP's move in a plan. BoardPlanner steps xStart and yStart toward the end one square at a
/// time, by xInc and yInc.
/// </summary>
public class PlannedMove
{
	public NPP npp;
	public int depth;
	public int xStart;
	public int yStart;
	public int xEnd;
	public int yEnd;
	public int xInc;
	public int yInc;
	public float timeReachDest = 0.0f;
	public bool fDieAtDest = false;
	public NPP nppKiller = null;

	public PlannedMove(NPP nppIn, int depthIn, int xStartIn, int yStartIn, int xEndIn, int yEndIn)
	{
		npp = nppIn;
		depth = depthIn;
		xStart = xStartIn;
		yStart = yStartIn;
		xEnd = xEndIn;
		yEnd = yEndIn;
		// -1, 0 or 1 on each axis: lines and diagonals reach both ends together.
		xInc = (xEnd > xStart) ? 1 : ((xEnd < xStart) ? -1 : 0);
		yInc = (yEnd > yStart) ? 1 : ((yEnd < yStart) ? -1 : 0);
	}
}
