/// <summary>
/// The kinds of chess piece that Board.CreateNPP makes.
/// </summary>
public enum PieceType
{
	King,
	Queen,
	Bishop,
	Rook
}
