using SubtitleTool;
using UnityEngine;
using Xunit;

/// <summary>
/// The subtitle manager and its helper alone, as the tavern holds them; F loads another file and shows its
/// line, G asks for a conversation that has no end, C cancels after the current line, X cancels now.
/// </summary>
public class SubtitleTests
{
	internal static string Play(string input, SubtitleManager.PrintType type = SubtitleManager.PrintType.Show)
	{
		Engine.Scenes[9] = () =>
		{
			SubtitleManager m = Scenes.Subtitles();
			m.printType = type;
			NaTaster f = m.gameObject.AddComponent<NaTaster>();
			f.key = "F";
			f.action = () => { m.FetchFromFile("probni"); m.Load("drugi", false); };
			NaTaster g = m.gameObject.AddComponent<NaTaster>();
			g.key = "G";
			g.action = () => m.Load("bez kraja", true);
			NaTaster c = m.gameObject.AddComponent<NaTaster>();
			c.key = "C";
			c.action = m.CancelAfterCurrent;
			NaTaster x = m.gameObject.AddComponent<NaTaster>();
			x.key = "X";
			x.action = m.CancelNow;
		};
		return Igra.Play(input, 9);
	}

	[Fact]
	public void HelperKeysPlayTheConversationTheTriggerAndTheSingleLineEachForItsDuration()
	{
		string t = Play("wait 0.1\npress R\nwait 3\npress T\nwait 1\npress Y\nwait 1");

		// 20 and 22 characters at 1/28 s each, rounded up to whole frames; 17 and 15 characters take the 0.6 s minimum.
		Igra.InOrder(t,
			"   0.12  show SubtitlesUI",
			"   0.12  Titl: \"Dobro vece, krcmaru.\"",
			"   0.12  SubtitlesUI: plays glas 1",
			"   0.84  Titl: \"Dobro vece, gospodaru.\"",
			"   1.64  Titl: \"Daj nam po jednu.\"",
			"   2.26  hide SubtitlesUI",
			"   3.12  Titl: \"Okidac je pao.\"",
			"   3.72  hide SubtitlesUI",
			"   3.72  error: pass",
			"   4.12  Titl: \"Samo jedan red.\"",
			"   4.12  SubtitlesUI: plays glas 5",
			"   4.72  hide SubtitlesUI");
		Assert.Equal(2, t.Split("error: pass").Length);
	}

	[Fact]
	public void SubmitSkipsOneLineCancelSkipsAllAndSkippingOneWinsWhenBothArePressed()
	{
		string t = Play("wait 0.1\npress R\nwait 0.2\npress Submit\npress Cancel\nwait 0.2\npress Cancel\nwait 1");

		Igra.InOrder(t,
			"   0.12  Titl: \"Dobro vece, krcmaru.\"",
			"   0.32  Titl: \"Dobro vece, gospodaru.\"",
			"   0.52  hide SubtitlesUI");
		Assert.DoesNotContain("Daj nam po jednu.", t);
	}

	[Fact]
	public void CharByOneTypesTheLineOut()
	{
		string t = Play("wait 0.1\npress R\nwait 2", SubtitleManager.PrintType.CharByOne);

		// A character every 0.05 s takes three frames; the whole line then stays for its duration.
		Igra.InOrder(t,
			"   0.12  Titl: \"D\"",
			"   0.18  Titl: \"Do\"",
			"   1.26  Titl: \"Dobro vece, krcmaru.\"",
			"   1.98  Titl: \"D\"");
	}

	[Fact]
	public void AnotherFileLoadsByNameAndMissingLabelsOrEndsAreErrors()
	{
		string t = Play("wait 0.1\npress F\nwait 1\npress Y\nwait 0.1\npress G\nwait 0.1");

		Igra.InOrder(t,
			"   0.12  Titl: \"Iz drugog fajla.\"",
			"   1.12  exception in SubtitleHelper.Update: NullReferenceException: No subtitle with label: single",
			"   1.22  exception in NaTaster.Update: InvalidOperationException: Can not find 'end' for conversation with label 'bez kraja'");
	}

	[Fact]
	public void CancelAfterCurrentLetsTheLinePlayOutAndCancelNowHidesAtOnce()
	{
		string t = Play("wait 0.1\npress R\nwait 0.2\npress C\nwait 1.5\npress R\nwait 0.2\npress X\nwait 1");

		Igra.InOrder(t,
			"   0.12  Titl: \"Dobro vece, krcmaru.\"",
			"   0.84  hide SubtitlesUI",
			"   1.82  show SubtitlesUI",
			"   1.82  SubtitlesUI: plays glas 2",
			"   2.02  hide SubtitlesUI");
		Assert.DoesNotContain("gospodaru", t);
	}
}
