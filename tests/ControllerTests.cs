/*
 * Drives the level controller through Play as a player would and checks the buttons, dialogs and
 * title after each step. A button listed as grey 0.5 acts on a click and one listed as grey 0.2
 * does nothing, as the unchanged listing after Play in the third test shows. Puzzle n is level 99
 * + n, so winning level 9 leads to Puzzle 1.
 */
using Xunit;

public class ControllerTests
{
	[Fact]
	public void TheTutorialClosesAndShowsAgain()
	{
		Play play = new Play(1);
		// No dialog is open at first, because Play has already clicked through the tutorial dialog
		// for levels below 100.
		Assert.Null(play.Text("dlgMsg"));
		play.Do("click btnShowTutorial");
		Assert.Contains("This tutorial will teach you how to play.", play.Show());
		Assert.Equal("grey 0.2", play.Text("btnPlay"));
		play.Do("click btnDlgTutorial");
		Assert.Null(play.Text("dlgMsg"));
		Assert.Equal("grey 0.5", play.Text("btnPlay"));
	}

	[Fact]
	public void PlayPauseFastForwardRewindAndExitDoWhatTheySay()
	{
		Play play = new Play(1);
		Assert.Equal("grey 0.2", play.Text("btnFF"));
		play.Do("click btnPlay", "wait 2.2");
		Assert.Contains("pawn White 1,4", play.Show());
		Assert.Equal("grey 0.5", play.Text("btnFF"));
		play.Do("click btnPause", "wait 2");
		Assert.Contains("pawn White 1,4", play.Show());
		Assert.DoesNotContain("pawn White 2,4", play.Show());
		// Pause toggles back to play; Fast Forward runs while it is held
		play.Do("click btnPause", "down btnFF", "wait 0.8", "up btnFF");
		Assert.Contains("pawn White 5,4", play.Show());
		play.Do("wait 1");
		Assert.Contains("pawn White 6,4", play.Show());
		Assert.DoesNotContain("pawn White 7,4", play.Show());

		play.Do("click btnRewind", "wait 2");
		// Rewind puts the pawn back at the launcher and stops play, so two more seconds leave it
		// there.
		Assert.Contains("pawn White -1,4", play.Show());
		Assert.DoesNotContain("pawn White 0,4", play.Show());
		play.Do("click btnExit");
		Assert.Equal("Start", play.Text("btnStartGame"));
		// Start straight after Exit: the menu's scripts have started before the click
		play.Do("click btnStartGame");
		Assert.Equal("Tutorial 1", play.Text("guiTitle"));
	}

	// Tutorial 3: "If you add or remove arrows while the game is paused, you must rewind".
	[Fact]
	public void ChangingAnArrowAfterThePuzzleRanLeavesOnlyRewind()
	{
		Play play = new Play(2);
		play.Arrow("PickupStriped", 5, 4, "SelectDown");
		play.Do("click btnPlay", "wait 1.5", "press PickupStriped");
		Assert.Equal("grey 0.5", play.Text("btnPlay"));
		// Pixel 330, 210 is square 5,3 by Play.Arrow's 30 + 60 per square, so this places a second
		// arrow mid-run.
		play.Do("mouse 330 210", "press Select");
		Assert.Equal("grey 0.2", play.Text("btnPlay"));
		Assert.Equal("grey 0.2", play.Text("btnPause"));
		Assert.Equal("grey 0.2", play.Text("btnFF"));
		Assert.Equal("grey 0.5", play.Text("btnRewind"));
		Assert.Equal("grey 0.5", play.Text("btnExit"));
		string strBefore = play.Show();
		play.Do("click btnPlay", "wait 1");
		Assert.Equal(strBefore, play.Show());

		play.Do("click btnRewind");
		Assert.Equal("grey 0.5", play.Text("btnPlay"));
		play.Do("click btnPlay", "wait 1.5");
		Assert.Contains("pawn White 0,4", play.Show());
		Assert.Contains("arrow green up placed 5,3", play.Show());
	}

	[Fact]
	public void AWonLevelLeadsToTheNext()
	{
		Play play = new Play(1);
		play.Do("click btnPlay", "down btnFF", "wait 3.5");
		Assert.Equal("4", play.Text("guiNumSafe"));
		Assert.Equal("Well done! Every pawn is safe.", play.Text("dlgMsg"));
		Assert.Equal("grey 0.2", play.Text("btnPlay"));
		play.Do("click btnDlgEOL");
		Assert.Equal("Tutorial 2", play.Text("guiTitle"));

		play = new Play(9);
		// Winning is called on the controller directly, skipping play, to reach the end-of-level
		// dialog.
		Globals.controller.LevelWon();
		play.Do("click btnDlgEOL");
		Assert.Equal("Puzzle 1", play.Text("guiTitle"));
		Assert.Null(play.Text("dlgMsg"));

		// After the last puzzle the menu, and the next game starts at tutorial 1
		play = new Play(99 + Board.MAX_LEVEL);
		Assert.Equal("Puzzle 15", play.Text("guiTitle"));
		Globals.controller.LevelWon();
		play.Do("click btnDlgEOL", "click btnStartGame");
		Assert.Equal("Tutorial 1", play.Text("guiTitle"));
	}
}
