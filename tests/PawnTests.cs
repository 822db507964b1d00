/*
 * Plays tutorial levels with arrows placed through Play.Arrow, at pixel 30 + 60 per square, and
 * counts the pawns listed as safe or lost once the run is over. Fast forward is held so each run
 * ends within a few seconds.
 */
using Xunit;

public class PawnTests
{
	[Fact]
	public void StripedArrowsLeadThePawnsRoundToTheirGoal()
	{
		Play play = new Play(2);
		play.Arrow("PickupStriped", 5, 4, "SelectDown");
		play.Arrow("PickupStriped", 5, 3, "SelectRight");
		play.Do("click btnPlay", "down btnFF", "wait 3.5");
		Assert.Equal("4", play.Text("guiNumSafe"));
		Assert.Equal("0", play.Text("guiNumLost"));
		// Text gives null when no line starts with the name, so this checks that the end-of-level
		// dialog is shown.
		Assert.NotNull(play.Text("btnDlgEOL"));
	}

	// Tutorial 6: white pawns to the white goal; black ones led into it are lost.
	[Fact]
	public void ArrowsOfAColourTurnOnlyPawnsOfThatColour()
	{
		Play play = new Play(6);
		play.Arrow("PickupWhite", 3, 3, "SelectUp");
		play.Arrow("PickupWhite", 3, 4, "SelectLeft");
		play.Arrow("PickupBlack", 2, 4, "SelectDown");
		play.Arrow("PickupBlack", 1, 3, "SelectUp");
		play.Arrow("PickupBlack", 1, 4, "SelectLeft");
		play.Do("click btnPlay", "down btnFF", "wait 4.5");
		Assert.Equal("4", play.Text("guiNumSafe"));
		Assert.Equal("4", play.Text("guiNumLost"));
	}

	// Tutorial 4: the first route takes one key, so the goal stays shut; the second takes both.
	[Fact]
	public void ALiddedGoalTakesPawnsOnlyOnceEveryKeyIsCollected()
	{
		Play play = new Play(4);
		play.Arrow("PickupStriped", 3, 4, "SelectDown");
		play.Arrow("PickupStriped", 3, 3, "SelectRight");
		play.Do("click btnPlay", "down btnFF", "wait 1.7");
		Assert.DoesNotContain("key 3,3", play.Show());
		Assert.Contains("goal None shut 8,3", play.Show());
		// Fast forward is released after the run; all four pawns end lost because the shut goal
		// took none.
		play.Do("wait 1.5", "up btnFF");
		Assert.Equal("4", play.Text("guiNumLost"));
		Assert.Equal("0", play.Text("guiNumSafe"));

		// The first two arrows stay, and these four bend the route on through columns 5 and 7
		// before the goal at 8,3.
		play.Arrow("PickupStriped", 5, 3, "SelectUp");
		play.Arrow("PickupStriped", 5, 5, "SelectRight");
		play.Arrow("PickupStriped", 7, 5, "SelectDown");
		play.Arrow("PickupStriped", 7, 3, "SelectRight");
		play.Do("click btnRewind");
		// Rewind puts the key back and resets the lost count to zero.
		Assert.Contains("key 3,3", play.Show());
		Assert.Equal("0", play.Text("guiNumLost"));
		play.Do("click btnPlay", "down btnFF", "wait 4.5");
		Assert.Contains("goal None open 8,3", play.Show());
		Assert.Equal("4", play.Text("guiNumSafe"));
		Assert.Equal("0", play.Text("guiNumLost"));
	}

	[Fact]
	public void PawnsAreLostToACheckerTheEdgeAndEachOther()
	{
		// Levels 3 and 2 run with no arrows placed, and every pawn is lost and gone from the
		// listing.
		foreach (int level in new int[] { 3, 2 })
		{
			Play play = new Play(level);
			play.Do("click btnPlay", "down btnFF", "wait 3.5");
			Assert.Equal("4", play.Text("guiNumLost"));
			Assert.DoesNotContain("pawn ", play.Show());
		}
		// Tutorial 5: two pairs have met in the middle, and no pawn is near an edge yet
		Play playBump = new Play(5);
		playBump.Do("click btnPlay", "down btnFF", "wait 1.45");
		Assert.Equal("4", playBump.Text("guiNumLost"));
	}
}
