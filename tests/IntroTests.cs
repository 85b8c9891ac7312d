/*
 * Starts in the menu scene, where the first "press Jump" loads the tavern, then feeds timed waits
 * and key presses through Igra.Play. Each test checks the transcript with Igra.InOrder, which
 * needs every expected line whole and in order but allows other lines between them.
 */
using UnityEngine;
using Xunit;

public class IntroTests
{
	[Fact]
	public void HeroWalksInTheConversationPlaysAndTheFightStarts()
	{
		// The 12.1 second wait runs just past the last expected line at 12.04.
		string t = Igra.Play("press Jump\nwait 12.1");

		Igra.InOrder(t,
			"   1.04  Main Camera: camera off",
			"   2.04  Vrata: trigger otvori",
			"   2.04  Muzika: plays turska pesma",
			"   2.24  Vrata: plays skripa vrata",
			"   4.58  Vrata: trigger zatvori",
			"   8.06  Djoka: trigger idle",
			"   8.06  Titl: \"Paznja! Djoka je u kafani!\"",
			"   9.00  Titl: \"Ko se usudio da udje medju nas?\"",
			"  10.12  Titl: \"Vreme je da se kafana ocisti od Turaka.\"",
			"  11.52  hide SubtitlesUI",
			"  11.52  show MainCanvas",
			"  11.52  Main Camera: camera on",
			"  11.52  Muzika: plays djokina pesma",
			"  11.52  destroy Stripovi",
			"  12.04  log: Ide turchin");
		// After the intro the tagged player must hang free of any parent, with its controller on,
		// and stand within 0.01 of the origin.
		GameObject djoka = GameObject.FindWithTag("Player");
		Assert.True(djoka.transform.parent == null && djoka.GetComponent<PlayerControllerPelveza>().enabled);
		Assert.True(Vector3.Distance(djoka.transform.position, Vector3.zero) < 0.01f);
	}

	[Fact]
	public void SkippingTheConversationStartsTheFight()
	{
		// Cancel comes at 8.2 s, just after the first subtitle at 8.06.
		string t = Igra.Play("press Jump\nwait 8.2\npress Cancel\nwait 0.1");

		// The closing steps come at 8.22, not 11.52 as in the full conversation.
		Igra.InOrder(t, "   8.06  Titl: \"Paznja! Djoka je u kafani!\"", "   8.22  hide SubtitlesUI", "   8.22  show MainCanvas", "   8.22  destroy Stripovi");
	}

	[Fact]
	public void PassingATriggerShowsTheNextPanelSet()
	{
		string t = Igra.Play("press Jump\nwait 6");

		// Camera rects are in pixels of a 1920x1080 screen. Panel2 splits it into two 960-wide
		// halves, and Panel3 has two 960x540 views on top (y 540) and one 1920x540 view below.
		Igra.InOrder(t,
			"   0.08  Panel1Cam0: camera on",
			"   3.58  hide Panel1",
			"   3.58  show Panel2",
			"   3.62  Panel2Cam0: camera rect (0, 0, 960, 1080)",
			"   3.62  Panel2Cam1: camera rect (960, 0, 960, 1080)",
			"   3.64  Panel2Cam0: camera on",
			"   3.64  Panel2Cam1: camera on",
			"   5.60  hide Panel2",
			"   5.60  show Panel3",
			"   5.64  Panel3Cam0: camera rect (0, 540, 960, 540)",
			"   5.64  Panel3Cam1: camera rect (960, 540, 960, 540)",
			"   5.64  Panel3Cam2: camera rect (0, 0, 1920, 540)",
			"   5.66  Panel3Cam2: camera on");
	}

	[Fact]
	public void HintsFadeInAndOutAndTheCursorLocksOnAClickAndFreesOnEscape()
	{
		// The click lands near 6.02 and locks and hides the cursor. Escape, 0.1 s later, frees it
		// at 6.12.
		string t = Igra.Play("press Jump\nwait 6\npress mouse0\nwait 0.1\npress escape\nwait 0.1");

		Igra.InOrder(t,
			"   2.40  label shown: Levi i desni klik za napad",
			"   3.82  destroy Hint1",
			"   5.24  label faded out: Levi i desni klik za napad",
			"   6.02  cursor lock Locked",
			"   6.02  cursor hidden",
			"   6.12  cursor lock None",
			"   6.12  cursor shown");
	}
}
