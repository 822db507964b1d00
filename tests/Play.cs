using System;
using System.IO;
using System.Reflection;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as a player does: typed lines in, what the screen shows out.
/// </summary>
public class Play
{
	readonly Host host;
	readonly StringWriter errors = new StringWriter();

	// Starts the example at the level and, unless told not to, goes from the menu into the level,
	// past its tutorial dialog.
	public Play(int level, bool fEnter = true)
	{
		Console.SetError(errors);
		host = new Host();
		typeof(Controller).GetField("levelCurrent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, level);
		if (fEnter)
		{
			Do("wait 3.5", "click btnStartGame");
			if (level < 100)
			{
				Do("click btnDlgTutorial");
			}
		}
	}

	// Runs the lines and returns what they printed; a script's exception fails the test.
	public string Do(params string[] alines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in alines)
		{
			host.Do(line, output);
		}
		Assert.Equal("", errors.ToString());
		return output.ToString().Replace("\r", "");
	}

	public string Show()
	{
		return Do("show");
	}

	// Takes an arrow from a pool, places it on square (x, y) and turns it with a Select button.
	public string Arrow(string strPickup, int x, int y, string strTurn)
	{
		return Do("press " + strPickup, "mouse " + (30 + 60 * x) + " " + (30 + 60 * y), "press Select", "press " + strTurn);
	}

	public string Text(string name)
	{
		foreach (string line in Show().Split('\n'))
		{
			if (line.StartsWith(name + ": ")) return line.Substring(name.Length + 2);
		}
		return null;
	}
}
