using UnityEngine;
using Xunit;

/// <summary>
/// Parts that no scene of the game uses yet, each in a small scene of its own run through the frame loop.
/// </summary>
public class ComponentTests
{
	static string Play(System.Action build, string input)
	{
		Engine.Scenes[7] = build;
		return Igra.Play(input, 7);
	}

	static GameObject Obj(string name, float x, float z, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	static Vector3 Facing(Transform t) { return t.rotation * Vector3.forward; }

	[Fact]
	public void BloodSplatsShowInTurnForHalfASecondWhereAsked()
	{
		string t = Play(() =>
		{
			BloodSplatGen krv = Obj("Krv", 0, 0).AddComponent<BloodSplatGen>();
			Obj("Krv0", 0, 0, krv.transform).SetActive(false);
			Obj("Krv1", 0, 0, krv.transform).SetActive(false);
			NaTaster b = krv.gameObject.AddComponent<NaTaster>();
			b.key = "B";
			b.action = () => BloodSplatGen.instance.GetMeBlood(new Vector3(Time.time, 0, 2), Quaternion.LookRotation(new Vector3(1, 0, 0)));
		}, "press B\nwait 0.2\npress B\nwait 0.6\npress B\nwait 0.6");

		Igra.InOrder(t, "   0.02  show Krv0", "   0.22  show Krv1", "   0.52  hide Krv0", "   0.72  hide Krv1", "   0.82  show Krv0", "   1.32  hide Krv0");
		Transform krv0 = BloodSplatGen.instance.transform.GetChild(0);
		Assert.True(Vector3.Distance(krv0.position, new Vector3(0.82f, 0, 2)) < 0.001f);
		Assert.True(Vector3.Distance(Facing(krv0), new Vector3(1, 0, 0)) < 0.001f);
	}

	[Fact]
	public void LookAtAndLookAtPlayerFaceTheirTargetsEveryFrame()
	{
		Transform straza = null, top = null;
		Play(() =>
		{
			GameObject igrac = Obj("Igrac", 0, 5);
			igrac.tag = "Player";
			DummyPlayer d = igrac.AddComponent<DummyPlayer>();
			d.speed = 2;
			d.plejerAreaUdarca = Obj("Udarac", 0, 5, igrac.transform);
			straza = Obj("Straza", 0, 0).transform;
			straza.gameObject.AddComponent<LookAtPlayer>();
			top = Obj("Top", 10, 0).transform;
			top.gameObject.AddComponent<LookAt>().target = straza;
		}, "axis Horizontal 1\nwait 1");

		Assert.True(Vector3.Distance(Facing(straza), new Vector3(2, 0, 5).normalized) < 0.01f);
		Assert.True(Vector3.Distance(Facing(top), new Vector3(-1, 0, 0)) < 0.001f);
	}

	[Fact]
	public void DummyPlayerMovesInItsOwnSpaceAndShowsItsHitAreaWhileSpaceIsHeld()
	{
		Transform igrac = null;
		string t = Play(() =>
		{
			igrac = Obj("Igrac", 0, 0).transform;
			igrac.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
			DummyPlayer d = igrac.gameObject.AddComponent<DummyPlayer>();
			d.speed = 2;
			d.plejerAreaUdarca = Obj("Udarac", 0, 0, igrac);
			d.plejerAreaUdarca.SetActive(false);
		}, "axis Vertical 1\nwait 1\naxis Vertical 0\nhold Space\nwait 0.2\nrelease Space\nwait 0.2");

		Igra.InOrder(t, "   1.02  show Udarac", "   1.22  hide Udarac");
		Assert.True(Vector3.Distance(igrac.position, new Vector3(2, 0, 0)) < 0.001f);
	}

	[Fact]
	public void ViewportTriggerHidesItsViewportAndALeaveTriggerRemovesThePanels()
	{
		string t = Play(() =>
		{
			GameObject strip = Obj("Strip", 0, 0);
			GameObject panel = Obj("Panel", 0, 0, strip.transform);
			GameObject izlaz = Obj("Izlaz", 0, 5, strip.transform);
			izlaz.AddComponent<SphereCollider>().isTrigger = true;
			ViewportTrigger v = izlaz.AddComponent<ViewportTrigger>();
			v.viewport = panel;
			v.isLeaaveViewportTrigger = true;
			NaTaster h = izlaz.AddComponent<NaTaster>();
			h.key = "H";
			h.action = v.HideViewPort;
			GameObject igrac = Obj("Igrac", 0, 0);
			igrac.AddComponent<CapsuleCollider>();
			igrac.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		}, "press H\nwait 1");

		Igra.InOrder(t, "   0.02  hide Panel", "   0.82  destroy Strip");
	}
}
