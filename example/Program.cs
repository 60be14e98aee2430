// The start: runs the game as the Unity player would, reading typed commands from standard input (see UnityPlayer.cs).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Debug.Writer = Console.Error;
		UnityPlayer.Boot();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			if (!UnityPlayer.Command(line, Console.Out))
				break;
		return 0;
	}
}
