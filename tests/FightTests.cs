/*
 * Plays the tavern scene with scripted input and checks the timed transcript lines of the hero,
 * the Turks, the boss and the HP sliders. Most tests run the Fajt prefix first and then their own
 * steps. Others build their own scene in slot 6 or 8 of Engine.Scenes, either the tavern with an
 * extra key handler or a few bare objects, to reach cases the tavern alone does not.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The tavern fight; the conversation is skipped, so the fight starts at 8.22.
/// </summary>
public class FightTests
{
	/// <summary>
	/// Every test that starts with this prefix begins its own steps at 8.32.
	/// </summary>
	const string Fajt = "press Jump\nwait 8.2\npress Cancel\nwait 0.1\n";

	static string Repeat(string lines, int times) { return string.Concat(Enumerable.Repeat(lines, times)); }

	[Fact]
	public void HeroTurnsRunsJumpsSwingsAndShootsOnlyAfterTheCooldown()
	{
		string t = Igra.Play(Fajt + "axis Horizontal 1\naxis Vertical 1\nwait 0.5\npress Jump\nwait 0.1\naxis Horizontal 0\naxis Vertical 0\n"
			+ "axis Run -1\nwait 0.1\naxis Run 0\npress Attack_Light\nwait 0.5\npress Attack_Hard\nwait 0.6\n"
			+ "press Shoot\nwait 1\npress Shoot\nwait 3.2\npress Shoot\nwait 0.5");

		Igra.InOrder(t,
			"   8.34  Djoka: H = 1.00",
			"   8.34  Djoka: V = 1.00",
			"   8.34  Djoka: Speed = 0.03",
			"   8.70  Djoka: Speed = 0.15",
			"   8.84  Djoka: JUMP = true",
			"   8.94  Djoka: RUN = true",
			"   8.94  Djoka: Speed = 0.00",
			"   9.02  Djoka: ATT_LIGHT = true",
			"   9.12  Djoka: plays sablja",
			"   9.12  show LightAttackSphere",
			"   9.42  hide LightAttackSphere",
			"   9.68  show HardAttackSphere",
			"  10.12  Djoka: SHOOT = true",
			"  10.32  Djoka: plays kubura",
			"  10.32  show ShootAttackBox",
			"  14.32  Djoka: SHOOT = true",
			"  14.52  show ShootAttackBox");
		// The press at 11.12 falls inside the cooldown, so only the presses at 10.12 and 14.32 set
		// SHOOT.
		Assert.Equal(2, t.Split("SHOOT = true").Length - 1);
		Transform djoka = GameObject.FindWithTag("Player").transform;
		// Right and forward of a camera looking along +z is the diagonal between +x and +z.
		Assert.True(Vector3.Distance(Igra.Facing(djoka), new Vector3(0.7071f, 0, 0.7071f)) < 0.05f);
		// The hero was held forward with Vertical for half a second, so he ends past z = 1.
		Assert.True(djoka.position.z > 1f);
	}

	[Fact]
	public void AJumpPushesOnceWhenTwoPhysicsStepsFollowOneFrame()
	{
		Engine.Scenes[6] = () =>
		{
			Scenes.Kafana();
			PlayerControllerPelveza djoka = GameObject.FindWithTag("Player").GetComponent<PlayerControllerPelveza>();
			NaTaster k = djoka.gameObject.AddComponent<NaTaster>();
			k.key = "Jump";
			// A second physics step before the next frame, as when the frame rate is lower than the physics rate.
			k.action = () => typeof(PlayerControllerPelveza).GetMethod("FixedUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(djoka, null);
		};

		// The timing of the prefix is the same as in Fajt, but it runs scene 6, where Jump also
		// sets off the extra physics step.
		Igra.Play("wait 8.2\npress Cancel\nwait 0.1\naxis Vertical 1\nwait 0.5\npress Jump\nwait 1", 6);

		// One push of 15 on +z, slowed by drag 10, carries him 1.5 forward.
		Assert.InRange(GameObject.FindWithTag("Player").transform.position.z, 1.4f, 1.6f);
	}

	[Fact]
	public void NamedSequencesMakeCombosAndTheCountBreaksWithoutHits()
	{
		string t = Igra.Play(Fajt + "press Attack_Light\nwait 0.3\npress Attack_Light\nwait 0.3\npress Attack_Hard\nwait 0.7\n"
			+ "press Attack_Light\nwait 0.3\npress Attack_Light\nwait 0.3\npress Attack_Light\nwait 3.2");

		// Light, light and hard at 8.32, 8.62 and 8.92 make Grom at x3. Three lights ending at
		// 10.22 make Munja at x6. With no hit for three seconds after that, the count drops to x0
		// at 13.22.
		Igra.InOrder(t,
			"   8.32  ComboText: \"x1 combo\"",
			"   8.92  ComboText: \"x3 combo\"",
			"   8.92  ComboName: \"Grom\"",
			"   8.92  Djoka: HARD_COMBO = true",
			"   9.52  Djoka: HARD_COMBO = false",
			"  10.22  ComboText: \"x6 combo\"",
			"  10.22  ComboName: \"Munja\"",
			"  10.22  Djoka: LIGHT_COMBO = true",
			"  10.32  show VeryHardAttackSphere",
			"  13.22  ComboText: \"x0 combo\"");
	}

	[Fact]
	public void TurksIdleChaseStrikeFlinchAndDieThenTheBossComes()
	{
		Igra.Play(Fajt + "wait 0.2");
		// The one collider on layer 9 near (-5, 0, 4) belongs to the second Turk, which should
		// face the origin along (5, 0, -4).
		Transform turcin2 = Physics.OverlapSphere(new Vector3(-5, 0, 4), 0.1f, 1 << 9)[0].transform;
		Assert.True(Vector3.Distance(Igra.Facing(turcin2), new Vector3(5, 0, -4).normalized) < 0.01f);

		string t = Igra.Play(Fajt + "wait 4.5\n" + Repeat("press Attack_Light\nwait 0.3\n", 12));

		Igra.InOrder(t,
			"   9.04  Turcin1Anim: run = true",
			"   9.04  log: Ide turchin",
			"  10.34  Turcin1Anim: trigger attack",
			"  10.64  show Sablja",
			"  10.66  HPSlider: slider 90",
			"  12.04  Turcin2Anim: run = true",
			"  12.36  Turcin1Anim: run = true",
			"  12.38  Turcin1Anim: trigger attack");
		// The first Turk starts running again at 12.36, but the log line from its first chase is
		// not written a second time.
		Assert.DoesNotContain("  12.36  log: Ide turchin", t);
		// Everything from 12.84 on is the hits that finish both Turks, followed by the boss's
		// begging object appearing.
		Igra.InOrder(t.Substring(t.IndexOf("  12.84")), "Turcin1Anim: trigger hit", "Turcin1Anim: trigger death", "Turcin2Anim: trigger death", "show LazyBeg");
	}

	[Fact]
	public void TheBossWalksInStrikesTauntsAndDies()
	{
		string t = Igra.Play(Fajt + "wait 2.2\n" + Repeat("press Attack_Light\nwait 0.3\n", 14)
			+ "wait 7\npress Attack_Light\nwait 0.3\npress Attack_Light\nwait 0.3\npress Attack_Hard\nwait 1");

		Igra.InOrder(t,
			"  13.20  show LazyBeg",
			"  17.00  Aga: trigger akcija",
			"  19.00  destroy AgaStrip",
			"  19.02  show AgaHP",
			"  19.76  Aga: trigger attack",
			"  20.06  show Topuz",
			"  20.08  HPSlider: slider 70",
			"  21.84  AgaHPSlider: slider 80",
			"  21.84  Aga: trigger hit",
			"  22.44  AgaHPSlider: slider 30",
			"  22.44  Aga: trigger taunt",
			"  22.50  Aga: trigger death");
	}

	[Fact]
	public void TheHeroDiesWhenAHitBringsHimToZeroAndTheMenuComesBack()
	{
		string t = Igra.Play(Fajt + "wait 20");

		Igra.InOrder(t, "HPSlider: slider 10", "HPSlider: slider 0", "Djoka: DEAD = true", "  23.86  scene 0 loaded");
		// The last hit of 10 takes the slider from 10 to 0 and sets DEAD in the same frame. Scene
		// 0 loads three seconds later, at 23.86.
		Assert.Contains("  20.86  HPSlider: slider 0\n  20.86  Djoka: DEAD = true\n", t);
		// His capsule is off: no Turk finds him to strike again.
		Assert.DoesNotContain("trigger attack", t.Substring(t.IndexOf("DEAD = true")));
	}

	[Fact]
	public void EnemyWeaponsPassOverABodyThatIsNotThePlayer()
	{
		Engine.Scenes[8] = () =>
		{
			GameObject sablja = Scenes.Obj("Sablja");
			sablja.AddComponent<SphereCollider>().isTrigger = true;
			sablja.AddComponent<DamageDealer>().amountOfDamage = 10;
			GameObject topuz = Scenes.Obj("Topuz");
			topuz.AddComponent<SphereCollider>().isTrigger = true;
			topuz.AddComponent<BossWeapon>().strength = 20;
			GameObject bure = Scenes.Obj("Bure");
			bure.AddComponent<CapsuleCollider>();
			bure.AddComponent<Rigidbody>();
		};

		// The weapons' triggers overlap a Rigidbody with a capsule, so each weapon gets
		// OnTriggerEnter with a collider that is not the player. The test asks only that no
		// exception reaches the transcript.
		Assert.DoesNotContain("exception", Igra.Play("wait 0.1", 8));
	}

	[Fact]
	public void HPManagerCountsZeroAsDeadAndRegenerateRaisesHp()
	{
		Engine.Scenes[8] = () =>
		{
			HPManager hp = new GameObject("Meta").AddComponent<HPManager>();
			hp.maxHP = 40;
			NaTaster d = hp.gameObject.AddComponent<NaTaster>();
			d.key = "D";
			d.action = () => Debug.Log(hp.TakeDamage(25) + " " + hp.hp);
			NaTaster r = hp.gameObject.AddComponent<NaTaster>();
			r.key = "R";
			r.action = () => { hp.Regenerate(10); Debug.Log(hp.hp); };
		};

		string t = Igra.Play("press D\nwait 0.1\npress R\nwait 0.1\npress D\nwait 0.1", 8);

		// With maxHP 40, a hit of 25 leaves 15 and is not deadly, healing 10 gives 25, and a
		// second hit of 25 reaches exactly 0, which counts as dead.
		Igra.InOrder(t, "log: False 15", "log: 25", "log: True 0");
	}
}
