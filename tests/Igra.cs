using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes on input lines, as `dotnet run --project example` does, and returns the transcript.
/// </summary>
static class Igra
{
	public static string Play(string input, int firstScene = 0)
	{
		Scenes.Register();
		StringWriter transcript = new StringWriter();
		Engine.Run(new StringReader(input), transcript, firstScene);
		return transcript.ToString();
	}
}
