/*
 * Builds a small scene in slot 7 of Engine.Scenes for each test, drives it with input lines such
 * as press, hold, axis and wait, then checks the returned transcript and the final transforms.
 * Each build makes objects with Scenes.Obj and adds the game's scripts. NaTaster components, given
 * a key and an action, call methods directly, which lets a test reach members that no input
 * reaches.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Parts that no scene of the game uses yet, each in a small scene of its own run through the frame loop.
/// </summary>
public class ComponentTests
{
	/// <summary>
	/// Slot 7 is written again on every call, so each test's build replaces the one before it
	/// before Igra.Play runs it.
	/// </summary>
	static string Play(System.Action build, string input)
	{
		Engine.Scenes[7] = build;
		return Igra.Play(input, 7);
	}

	[Fact]
	public void BloodSplatsShowInTurnForHalfASecondWhereAsked()
	{
		string t = Play(() =>
		{
			BloodSplatGen krv = Scenes.Obj("Krv").AddComponent<BloodSplatGen>();
			Scenes.Obj("Krv0", krv.transform).SetActive(false);
			Scenes.Obj("Krv1", krv.transform).SetActive(false);
			NaTaster b = krv.gameObject.AddComponent<NaTaster>();
			b.key = "B";
			b.action = () => BloodSplatGen.instance.GetMeBlood(new Vector3(Time.time, 0, 2), Quaternion.LookRotation(new Vector3(1, 0, 0)));
		}, "press B\nwait 0.2\npress B\nwait 0.6\npress B\nwait 0.6");

		// The presses fall at 0.02, 0.22 and 0.82 and the splats take turns: Krv0 shows from 0.02
		// to 0.52 and Krv1 from 0.22 to 0.72. The third press comes back round to Krv0, which
		// shows from 0.82 to 1.32.
		Igra.InOrder(t, "   0.02  show Krv0", "   0.22  show Krv1", "   0.52  hide Krv0", "   0.72  hide Krv1", "   0.82  show Krv0", "   1.32  hide Krv0");
		Transform krv0 = BloodSplatGen.instance.transform.GetChild(0);
		// The third press passed x = Time.time = 0.82, so the splat that was reused stands there.
		Assert.True(Vector3.Distance(krv0.position, new Vector3(0.82f, 0, 2)) < 0.001f);
		Assert.True(Vector3.Distance(Igra.Facing(krv0), new Vector3(1, 0, 0)) < 0.001f);
	}

	[Fact]
	public void LookAtAndLookAtPlayerFaceTheirTargetsEveryFrame()
	{
		Transform straza = null, top = null;
		Play(() =>
		{
			GameObject igrac = Scenes.Obj("Igrac", null, 0, 5);
			igrac.tag = "Player";
			DummyPlayer d = igrac.AddComponent<DummyPlayer>();
			d.speed = 2;
			d.plejerAreaUdarca = Scenes.Obj("Udarac", igrac.transform, 0, 5);
			straza = Scenes.Obj("Straza").transform;
			straza.gameObject.AddComponent<LookAtPlayer>();
			top = Scenes.Obj("Top", null, 10, 0).transform;
			top.gameObject.AddComponent<LookAt>().target = straza;
		}, "axis Horizontal 1\nwait 1");

		// One second on Horizontal at speed 2 takes the player from (0, 0, 5) to (2, 0, 5), so the
		// guard at the origin ends up facing along that vector.
		Assert.True(Vector3.Distance(Igra.Facing(straza), new Vector3(2, 0, 5).normalized) < 0.01f);
		// Top stands at (10, 0, 0) and its target is at the origin, so it faces -x.
		Assert.True(Vector3.Distance(Igra.Facing(top), new Vector3(-1, 0, 0)) < 0.001f);
	}

	[Fact]
	public void DummyPlayerMovesInItsOwnSpaceAndShowsItsHitAreaWhileSpaceIsHeld()
	{
		Transform igrac = null;
		string t = Play(() =>
		{
			igrac = Scenes.Obj("Igrac").transform;
			igrac.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
			DummyPlayer d = igrac.gameObject.AddComponent<DummyPlayer>();
			d.speed = 2;
			d.plejerAreaUdarca = Scenes.Obj("Udarac", igrac);
			d.plejerAreaUdarca.SetActive(false);
		}, "axis Vertical 1\nwait 1\naxis Vertical 0\nhold Space\nwait 0.2\nrelease Space\nwait 0.2");

		Igra.InOrder(t, "   1.02  show Udarac", "   1.22  hide Udarac");
		// The body was turned to face +x, so one second of Vertical at speed 2 carries it 2 along
		// +x rather than along +z.
		Assert.True(Vector3.Distance(igrac.position, new Vector3(2, 0, 0)) < 0.001f);
	}

	[Fact]
	public void ViewportTriggerHidesItsViewportAndALeaveTriggerRemovesThePanels()
	{
		string t = Play(() =>
		{
			GameObject strip = Scenes.Obj("Strip");
			GameObject panel = Scenes.Obj("Panel", strip.transform);
			GameObject izlaz = Scenes.Obj("Izlaz", strip.transform, 0, 5);
			izlaz.AddComponent<SphereCollider>().isTrigger = true;
			ViewportTrigger v = izlaz.AddComponent<ViewportTrigger>();
			v.viewport = panel;
			v.isLeaaveViewportTrigger = true;
			NaTaster h = izlaz.AddComponent<NaTaster>();
			h.key = "H";
			h.action = v.HideViewPort;
			GameObject igrac = Scenes.Obj("Igrac");
			igrac.AddComponent<CapsuleCollider>();
			igrac.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		}, "press H\nwait 1");

		// Both spheres have radius 0.5, so they touch once the centres are 1 apart. Moving at 5
		// per second from z = 0 toward z = 5, the player reaches z = 4 after 0.8 s, which gives
		// 0.82 on the transcript.
		Igra.InOrder(t, "   0.02  hide Panel", "   0.82  destroy Strip");
	}
}
