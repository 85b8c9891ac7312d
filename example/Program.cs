using System;
using UnityEngine;

/// <summary>
/// The host: registers the game's scenes, loads scene 0 and runs the input lines read from stdin.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Run(Console.In, Console.Out);
	}
}
