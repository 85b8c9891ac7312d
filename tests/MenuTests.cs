/*
 * Checks the first scene: Jump loads scene 1, Shoot quits, and the control hints come and go on a
 * fixed timetable.
 */
using System.Globalization;
using Xunit;

public class MenuTests
{
	[Fact]
	public void JumpLoadsTheTavernAndShootQuits()
	{
		Assert.Contains("   0.02  scene 1 loaded", Igra.Play("press Jump\nwait 0.1"));

		string quit = Igra.Play("press Shoot\nwait 1\npress Jump\nwait 1");
		// The Jump pressed after quitting must add nothing, so quit stays the last line.
		Assert.EndsWith("   0.02  quit\n", quit.Replace("\r", ""));
		Assert.DoesNotContain("scene 1", quit);
	}

	[Fact]
	public void ControlsAreListedInTurnAndHelloHaxGreetsOnce()
	{
		string t = Igra.Play("wait 20");

		// Two pieces after the split means the greeting shows exactly once in 20 s.
		Assert.Equal(2, t.Split("log: Hello, Hax !").Length);
		string[] hints = { "Move: WASD", "Attack: left and right mouse", "Shoot: E", "Jump: Space" };
		for (int i = 0; i < hints.Length; i++)
		{
			// Hint i shows at 2.02 + 4i and hides two seconds later. For i = 1 this gives "   6.02
			// show Attack: left and right mouse", padded to seven characters.
			Assert.Contains(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00}  show {1}", 2.02 + 4 * i, hints[i]), t);
			Assert.Contains(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00}  hide {1}", 4.02 + 4 * i, hints[i]), t);
		}
	}
}
