using Xunit;

public class ChessTests
{
	// Tutorial 7: the white king takes black pawns beside it; beside the black king they pass.
	[Fact]
	public void KingsCaptureEnemyPawnsBesideThemAndLetTheirOwnPass()
	{
		Play play = new Play(7);
		play.Do("click btnPlay", "wait 3.2", "click btnPause");
		Assert.Contains("White King 2,4", play.Show());
		Assert.Equal("1", play.Text("guiNumLost"));

		play.Arrow("PickupStriped", 0, 4, "SelectUp");
		play.Arrow("PickupStriped", 0, 6, "SelectRight");
		play.Arrow("PickupStriped", 7, 6, "SelectDown");
		play.Arrow("PickupStriped", 7, 3, "SelectRight");
		play.Do("click btnRewind");
		Assert.Contains("White King 3,3", play.Show());
		play.Do("click btnPlay", "down btnFF", "wait 5.5");
		Assert.Equal("8", play.Text("guiNumSafe"));
		Assert.Contains("Black King 6,5", play.Show());
	}

	// Tutorial 8: on the middle row the white rook takes a pawn; pawns led along the lower edge draw
	// it down past the black king, which captures it.
	[Fact]
	public void ARookCapturesAndIsCapturedByTheKingItPasses()
	{
		Play play = new Play(8);
		play.Do("click btnPlay", "wait 4.2", "click btnPause");
		Assert.Contains("White Rook 4,4", play.Show());
		Assert.Equal("1", play.Text("guiNumLost"));

		play.Arrow("PickupStriped", 7, 4, "SelectDown");
		play.Arrow("PickupStriped", 7, 0, "SelectLeft");
		play.Arrow("PickupStriped", 0, 0, "SelectUp");
		play.Arrow("PickupStriped", 0, 3, "SelectLeft");
		play.Do("click btnRewind", "click btnPlay", "down btnFF", "wait 5.5");
		Assert.Contains("Black King 4,3", play.Show());
		Assert.DoesNotContain("Rook", play.Show());
		Assert.Equal("6", play.Text("guiNumSafe"));

		// Puzzle 15: the white rook that sets off from 2,0 for the black rook at 2,6 is taken at 2,1
		// on its way, so the black rook at 2,6 lives.
		play = new Play(114);
		play.Do("click btnPlay", "down btnFF", "wait 3.5");
		Assert.Contains("Black Rook 2,1", play.Show());
		Assert.Contains("Black Rook 2,6", play.Show());
	}

	// Puzzle 7: black pawns pass the black rook, which captures the white rook on its way to them.
	[Fact]
	public void ARookLetsItsOwnColourPassAndCapturesAnEnemyPiece()
	{
		Play play = new Play(106);
		play.Do("click btnPlay", "wait 3.2");
		Assert.Contains("Black Rook 2,2", play.Show());
		Assert.Contains("pawn Black 2,3", play.Show());
		play.Do("wait 3");
		Assert.Contains("Black Rook 5,2", play.Show());
		Assert.DoesNotContain("White Rook 5,0", play.Show());
		Assert.Equal("0", play.Text("guiNumLost"));
	}

	// Level -114, never played: the black bishop takes a white pawn on its diagonal.
	[Fact]
	public void ABishopCapturesAlongItsDiagonal()
	{
		Play play = new Play(-114);
		play.Do("click btnPlay", "down btnFF", "wait 2");
		Assert.Contains("Black Bishop 1,1", play.Show());
	}

	// Level -128, never played: white pawns on the row below the black ones keep the white rook
	// from them, and the black queen takes the last white pawn once no black pawn stands between.
	[Fact]
	public void AQueenCapturesPastItsOwnPawnsAndOwnPawnsBlockARook()
	{
		Play play = new Play(-128);
		play.Do("click btnPlay", "down btnFF", "wait 3");
		Assert.Contains("Black Queen 4,6", play.Show());
		Assert.Contains("pawn Black 6,4", play.Show());
		play.Do("wait 1");
		Assert.Contains("Black Queen 7,3", play.Show());
		Assert.Contains("White Rook 2,1", play.Show());
	}
}
