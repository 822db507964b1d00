using UnityEngine;

/// <summary>
/// Stands on its square until a pawn collects it. A goal with a lid opens once every key is gone.
/// </summary>
public class Key : MonoBehaviour
{
	int x;
	int y;

	public void PlaceOnBoard(int xIn, int yIn)
	{
		x = xIn;
		y = yIn;
		transform.position = Globals.board.PosFromXY(x, y);
	}

	/// <summary>
	/// A key never moves, so this is its own square.
	/// </summary>
	public bool GetNextXY(out int xOut, out int yOut)
	{
		xOut = x;
		yOut = y;
		return !Globals.board.IsOffTheBoard(x, y);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent(typeof(Pawn)) != null)
		{
			Globals.board.DecrementKey();
			Destroy(gameObject);
		}
	}
}
