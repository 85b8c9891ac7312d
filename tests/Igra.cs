using System;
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
		return transcript.ToString().Replace("\r", "");
	}

	public static Vector3 Facing(Transform t) { return t.rotation * Vector3.forward; }

	/// <summary>
	/// Each line is in the transcript, after the one before it.
	/// </summary>
	public static void InOrder(string transcript, params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			int found = transcript.IndexOf(line + "\n", at);
			Assert.True(found >= 0, "missing, or out of order: " + line);
			at = found + line.Length;
		}
	}
}

/// <summary>
/// Calls the action when its key is pressed: how a test reaches a call that no scene makes.
/// </summary>
class NaTaster : MonoBehaviour
{
	public string key;
	public Action action;

	void Update()
	{
		if (Input.GetKeyDown(key))
			action();
	}
}
