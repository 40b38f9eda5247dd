// Stand-in for ScoreFlash, a third-party asset that flashes messages on screen: it writes each
// message as a line and keeps it, so the host can read what was flashed.
using System;
using System.Collections.Generic;

public static class ScoreFlash
{
	public static readonly List<string> pushed = new List<string>();

	public static void Push(object message)
	{
		pushed.Add("" + message);
		Console.WriteLine(message);
	}
}
