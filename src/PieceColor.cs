/// <summary>
/// The colour of a pawn, goal or chess piece. None is neither: a goal of colour None takes both.
/// </summary>
public enum PieceColor
{
	None,
	White,
	Black
}
