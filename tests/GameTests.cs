using Xunit;

public class GameTests
{
	[Fact]
	public void StartsAtIntroAndReachesTheFirstTutorialThroughTheMenu()
	{
		Play play = new Play(1, false);
		Assert.DoesNotContain("btnStartGame", play.Show());
		play.Do("wait 3.5");
		Assert.Equal("Start", play.Text("btnStartGame"));
		play.Do("click btnStartGame");
		Assert.Equal("Tutorial 1", play.Text("guiTitle"));
		Assert.Contains("Your mission is to get the pawns into their goal.", play.Show());
		Assert.Contains("pawnlauncher -1,4", play.Show());

		// The intro goes on to the level that its scene names.
		play = new Play(1, false);
		((ClickToContinue)UnityEngine.Object.FindObjectOfType(typeof(ClickToContinue))).strLvl = "Game";
		play.Do("wait 3.5");
		Assert.Equal("Tutorial 1", play.Text("guiTitle"));
	}

	// Placing, dropping and turning arrows, as Arrow and Board handle the clicks.
	[Fact]
	public void ArrowsArePlacedTurnedPickedUpAndReturned()
	{
		Play play = new Play(2);
		play.Do("press PickupStriped", "mouse 600 300", "press Select");
		Assert.Equal("5", play.Text("guiNumArrowGreen"));
		play.Do("press PickupStriped", "mouse 600 300", "press DropCurrent");
		Assert.Equal("5", play.Text("guiNumArrowGreen"));
		Assert.DoesNotContain("arrow", play.Show());

		play.Arrow("PickupStriped", 5, 4, "SelectDown");
		play.Do("press PickupStriped", "mouse 330 270", "press Select");
		Assert.Contains("arrow green up dragging 5,4", play.Show());
		play.Do("press DropCurrent");
		Assert.Equal("4", play.Text("guiNumArrowGreen"));

		// A click selects the arrow, a click on the selector's right arm turns it right
		play.Do("press Select", "mouse 360 270", "press Select");
		Assert.Contains("arrow green right placed 5,4", play.Show());
		// A click in the selector's middle picks it up, and it can be put down elsewhere
		play.Do("mouse 330 270", "press Select", "press Select", "mouse 150 150", "press Select", "press SelectLeft");
		Assert.Contains("arrow green left placed 2,2", play.Show());
		Assert.DoesNotContain("5,4", play.Show());
	}

	// Play with an arrow from a pool in hand drops it back into its pool
	[Fact]
	public void PlayWithAnArrowFromAPoolInHandReturnsItAndStarts()
	{
		Play play = new Play(2);
		play.Do("click guiArrowGreen", "mouse 330 270");
		Assert.Equal("4", play.Text("guiNumArrowGreen"));
		play.Do("click btnPlay", "wait 1");
		Assert.Equal("5", play.Text("guiNumArrowGreen"));
		Assert.DoesNotContain("arrow", play.Show());
		Assert.Contains("pawn White 0,4", play.Show());
		Assert.Null(UnityEngine.GameObject.Find("arrowGreen(Clone)"));
	}
}
