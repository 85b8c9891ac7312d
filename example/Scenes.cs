using System.Collections.Generic;
using SubtitleTool;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code from the game's classes as the editor would lay them out, with blank
/// placeholders for art. Layers: 8 the hero, 9 the enemies, 10 the hero's weapons, 11 the enemies' weapons.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Engine.Load looks the builder up by index in Engine.Scenes, so loading an index not
	/// registered here throws; Program calls this before Engine.Run, which loads scene 0.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes[0] = MainMenu;
		Engine.Scenes[1] = Kafana;
	}

	/// <summary>
	/// x and z are world coordinates, not offsets from the parent, and y is always 0, which is why
	/// children such as Djoka are given their parent's position again. With active false during a
	/// scene build, the object is only flagged hidden, with no transcript line.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, 0, z);
		o.SetActive(active);
		return o;
	}

	static Text NewText(string name, Transform parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Sets the layer of the whole object and overwrites any layer set before, so Hero passes 8
	/// here to keep Djoka on the hero layer; the panel and hint triggers use the default 0.
	/// </summary>
	static SphereCollider Trigger(GameObject o, float radius, int layer = 0)
	{
		SphereCollider c = o.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = radius;
		o.layer = layer;
		return c;
	}

	/// <summary>
	/// xz holds x, z pairs, and each pair becomes a child point named after the path plus its pair
	/// index: DjoleDoVrata with 0, -14, 0, -12 gets DjoleDoVrata0 at (0, -14) and DjoleDoVrata1 at
	/// (0, -12). An odd count reads past the end of xz and throws.
	/// </summary>
	static Path NewPath(string name, GameObject karakter, Transform parent, params float[] xz)
	{
		Path path = Obj(name, parent).AddComponent<Path>();
		path.karakter = karakter;
		for (int i = 0; i < xz.Length; i += 2)
			Obj(name + i / 2, path.transform, xz[i], xz[i + 1]);
		return path;
	}

	public static void MainMenu()
	{
		GameObject menu = Obj("MainMenu");
		menu.AddComponent<MainMenuBeh>();
		menu.AddComponent<HelloHax>();
		GameObject controls = Obj("Controls");
		controls.AddComponent<BrowseControls>();
		// Each hint is an inactive child named by its text, so once the scene runs, showing one
		// writes "show" and that text to the transcript.
		foreach (string hint in new[] { "Move: WASD", "Attack: left and right mouse", "Shoot: E", "Jump: Space" })
			Obj(hint, controls.transform, active: false);
	}

	/// <summary>
	/// The tavern: the intro (door, path, comic panels, subtitles, hints), then the fight with the Turks and
	/// the boss.
	/// </summary>
	public static void Kafana()
	{
		// Layer 10 holds the hero's weapons and 11 holds the enemies' weapons and the Topuz
		// trigger, so the two kinds never touch each other.
		Physics.IgnoreLayerCollision(10, 11);

		GameObject mainCamera = Obj("Main Camera", null, 0, -8);
		mainCamera.tag = "MainCamera";
		Camera mainC = mainCamera.AddComponent<Camera>();

		GameObject canvas = Obj("MainCanvas");
		Slider hpSlider = Obj("HPSlider", canvas.transform).AddComponent<Slider>();
		// 100 matches the maxHP that Hero gives Djoka.
		hpSlider.value = 100;
		ComboUI comboUI = Obj("ComboUI", canvas.transform).AddComponent<ComboUI>();
		comboUI.comboText = NewText("ComboText", comboUI.transform);
		comboUI.comboNameText = NewText("ComboName", comboUI.transform);
		// Hidden after its children are built. While it stays hidden, the slider and ComboUI get
		// no Awake; it comes when the canvas, handed to IntroManager as mainCanvas, is shown.
		canvas.SetActive(false);

		// Hero needs the HP slider, so the HUD is built first.
		GameObject djoka = Hero(hpSlider);

		GameObject muzika = Obj("Muzika");
		muzika.AddComponent<AudioSource>();
		BgMusicCtrl bg = muzika.AddComponent<BgMusicCtrl>();
		bg.turskaPesma = new AudioClip { name = "turska pesma" };
		bg.djokinaPesma = new AudioClip { name = "djokina pesma" };

		GameObject vrata = Obj("Vrata", null, 0, -12);
		vrata.AddComponent<AudioSource>().clip = new AudioClip { name = "skripa vrata" };
		vrata.AddComponent<IntroAudio>();
		Animator vrataAnim = vrata.AddComponent<Animator>();
		vrataAnim.runtimeAnimatorController = new RuntimeAnimatorController("VrataKontroler").Event("otvori", 0.2f, "playSound");

		ComboCtrl combo = Obj("ComboCtrl").AddComponent<ComboCtrl>();
		// 3 is the length of each sequence below. The two combos share two light attacks and
		// differ only in the third: light for Munja, hard for Grom.
		combo.comboSequenceLength = 3;
		combo.comboInputCheckTime = 1f;
		combo.comboText = comboUI;
		combo.combos = new List<ComboCtrl.ComboSequenceHolder>
		{
			new ComboCtrl.ComboSequenceHolder { comboName = "Munja", sequence = new List<AttackType> { AttackType.ATTACK_LIGHT, AttackType.ATTACK_LIGHT, AttackType.ATTACK_LIGHT } },
			new ComboCtrl.ComboSequenceHolder { comboName = "Grom", sequence = new List<AttackType> { AttackType.ATTACK_LIGHT, AttackType.ATTACK_LIGHT, AttackType.ATTACK_HARD } },
		};

		// One list collects the cameras of all three panels in build order: one for Panel1, two
		// for Panel2 and three for Panel3. intro.cams therefore gets six cameras, from Panel1Cam0
		// to Panel3Cam2.
		List<Camera> cams = new List<Camera>();
		GameObject stripovi = Obj("Stripovi");
		GameObject panel1 = Panel("Panel1", stripovi.transform, cams, CamInstance.CamType.Full);
		GameObject panel2 = Panel("Panel2", stripovi.transform, cams, CamInstance.CamType.HalfLeft, CamInstance.CamType.HalfRight);
		GameObject panel3 = Panel("Panel3", stripovi.transform, cams, CamInstance.CamType.QuarterTopLeft, CamInstance.CamType.QuarterTopRight, CamInstance.CamType.HalfBot);
		// Only Panel1 starts shown, and the triggers below hold Panel2 and Panel3. The trigger
		// spots (0, -8) and (2, -4) are among the points given to putanjaDjordja, as are the hint
		// spots (0, -10) and (1, -2).
		panel2.SetActive(false);
		panel3.SetActive(false);
		ViewportTriggerAt("Okidac2", stripovi.transform, 0, -8, panel2);
		ViewportTriggerAt("Okidac3", stripovi.transform, 2, -4, panel3);

		SubtitleManager titlovi = Subtitles();

		GameObject uputstva = Obj("Uputstva");
		uputstva.AddComponent<ControlsTutorial>();
		Hint("Hint1", uputstva.transform, 0, -10, "Levi i desni klik za napad");
		Hint("Hint2", uputstva.transform, 1, -2, "E za pistolj, Space za skok");

		// Boss comes before Turci because KurciIduUFajt needs the hidden LazyBeg object it
		// returns.
		GameObject lazyBeg = Boss(djoka);
		Turci(djoka, lazyBeg);

		IntroManager intro = Obj("IntroManager").AddComponent<IntroManager>();
		intro.mainC = mainC;
		// The first path ends at (0, -12), where the door and Ulaz stand and where the second path
		// begins; the second path ends at (0, 0).
		intro.djoleDoVrata = NewPath("DjoleDoVrata", djoka, null, 0, -14, 0, -12);
		intro.putanjaDjordja = NewPath("PutanjaDjordja", djoka, null, 0, -12, 0, -10, 0, -8, 1, -6, 2, -4, 1, -2, 0, 0);
		intro.subMngr = titlovi;
		intro.djoka = djoka.GetComponent<PlayerControllerPelveza>();
		intro.djokinSors = djoka.GetComponent<AudioSource>();
		intro.cams = cams.ToArray();
		intro.vrataAnimCOntroler = vrataAnim;
		intro.djokaKontroler = djoka.GetComponent<Animator>();
		intro.djokaKontrolerRuntimeIntro = new RuntimeAnimatorController("DjokaIntro");
		// The Enable and Disable calls come in pairs within one clip, such as ATT_LIGHT at 0.1 and
		// 0.4 for the light sphere. GOT_HIT calls OnOffAxis twice, at 0 and 0.5.
		intro.djokaKontrolerRuntimeFajt = new RuntimeAnimatorController("DjokaFajt")
			.Event("ATT_LIGHT", 0.1f, "EnableLightSphere").Event("ATT_LIGHT", 0.4f, "DisableLightSphere")
			.Event("ATT_HARD", 0.15f, "EnableHardSphere").Event("ATT_HARD", 0.5f, "DisableHardSphere")
			.Event("LIGHT_COMBO", 0.1f, "EnableVeryHardSphere").Event("LIGHT_COMBO", 0.5f, "DisableVeryHardSphere").Event("LIGHT_COMBO", 0.6f, "TurnOffLightCombo")
			.Event("HARD_COMBO", 0.1f, "EnableVeryHardSphere").Event("HARD_COMBO", 0.5f, "DisableVeryHardSphere").Event("HARD_COMBO", 0.6f, "TurnOffHardCombo")
			.Event("SHOOT", 0.2f, "EnableColliderHitShoot").Event("SHOOT", 0.4f, "DisableColliderHitShoot")
			.Event("GOT_HIT", 0f, "OnOffAxis").Event("GOT_HIT", 0.5f, "OnOffAxis").Event("GOT_HIT", 0.5f, "HitOrDeadStopAnimRepeat")
			.Event("DEAD", 1f, "HitOrDeadStopAnimRepeat")
			.Event("JUMP", 0.1f, "EnableColliderHit").Event("JUMP", 0.5f, "DisableColliderHit");
		intro.mainCanvas = canvas;
		intro.kolikoDugoGledamoStopalo = 1f;
		intro.vremeTrajanjaPuta = 6f;
	}

	/// <summary>
	/// Djoka, under the entrance until the intro unparents him; his controller waits for the fight.
	/// </summary>
	static GameObject Hero(Slider hpSlider)
	{
		GameObject ulaz = Obj("Ulaz", null, 0, -12);
		GameObject djoka = Obj("Djoka", ulaz.transform, 0, -12);
		djoka.tag = "Player";
		djoka.layer = 8;
		djoka.AddComponent<Rigidbody>().drag = 10f;
		djoka.AddComponent<CapsuleCollider>();
		// A second collider on Djoka, a trigger that starts off; Trigger sets the layer again,
		// hence the 8.
		SphereCollider hit = Trigger(djoka, 1f, 8);
		hit.enabled = false;
		djoka.AddComponent<AudioSource>();
		djoka.AddComponent<Animator>().enabled = false;
		djoka.AddComponent<HPManager>().maxHP = 100;
		PlayerControllerPelveza p = djoka.AddComponent<PlayerControllerPelveza>();
		// A disabled behaviour on an active object still gets Awake when the scene loads. It gets
		// no OnEnable, Start or Update until it is enabled.
		p.enabled = false;
		p.sliderHP = hpSlider;
		p.jumpStrengthModificator = 100f;
		p.zvukSablje = new AudioClip { name = "sablja" };
		p.zvukKubure = new AudioClip { name = "kubura" };
		// Damage rises from 20 for light to 35 for hard and 50 for very hard; the shot box below
		// reaches 3 ahead with radius 2 and deals 40.
		p.LightAttackSphere = Weapon("LightAttackSphere", djoka, 0.5f, 1.5f, 20);
		p.HardAttackSphere = Weapon("HardAttackSphere", djoka, 0.5f, 1.5f, 35);
		p.VeryHardAttackSphere = Weapon("VeryHardAttackSphere", djoka, 0.5f, 1.5f, 50);
		p.ShootAttackBox = Weapon("ShootAttackBox", djoka, 3f, 2f, 40);
		return djoka;
	}

	/// <summary>
	/// The trigger sits ahead units along the holder's facing, in world space: for an unrotated
	/// Djoka at (0, 0, -12), ahead 0.5 gives (0, 0, -11.5). Each weapon is built inactive under its
	/// holder.
	/// </summary>
	static GameObject Weapon(string name, GameObject holder, float ahead, float radius, int damage, bool playerWeapon = true)
	{
		Vector3 at = holder.transform.position + holder.transform.rotation * new Vector3(0, 0, ahead);
		GameObject w = Obj(name, holder.transform, at.x, at.z, false);
		// Player weapons go on layer 10 and enemy weapons on 11, the pair that Kafana keeps apart.
		Trigger(w, radius, playerWeapon ? 10 : 11);
		DamageDealer d = w.AddComponent<DamageDealer>();
		d.amountOfDamage = damage;
		d.playerWeapon = playerWeapon;
		return w;
	}

	/// <summary>
	/// Each type adds a child named after the panel and its index, such as Panel2Cam1, with its
	/// Camera and CamInstance both disabled; each Camera is also appended to cams.
	/// </summary>
	static GameObject Panel(string name, Transform parent, List<Camera> cams, params CamInstance.CamType[] types)
	{
		GameObject panel = Obj(name, parent);
		panel.AddComponent<ViewPortCtrl>();
		for (int i = 0; i < types.Length; i++)
		{
			GameObject cam = Obj(name + "Cam" + i, panel.transform);
			Camera c = cam.AddComponent<Camera>();
			c.enabled = false;
			cams.Add(c);
			CamInstance ci = cam.AddComponent<CamInstance>();
			ci.camType = types[i];
			ci.enabled = false;
		}
		return panel;
	}

	static ViewportTrigger ViewportTriggerAt(string name, Transform parent, float x, float z, GameObject viewport)
	{
		GameObject o = Obj(name, parent, x, z);
		Trigger(o, 0.5f);
		ViewportTrigger t = o.AddComponent<ViewportTrigger>();
		t.viewport = viewport;
		return t;
	}

	static void Hint(string name, Transform parent, float x, float z, string message)
	{
		GameObject o = Obj(name, parent, x, z);
		Trigger(o, 1f);
		o.AddComponent<HintManagement>().message = message;
	}

	/// <summary>
	/// The subtitle manager with its panel, and the helper whose keys play the test lines.
	/// </summary>
	public static SubtitleManager Subtitles()
	{
		GameObject o = Obj("Titlovi");
		SubtitleManager m = o.AddComponent<SubtitleManager>();
		m.delimiter = Delimiter.Tab;
		m.skipSingle = new SubtitleManager.SkipSubtitles { enabled = true, axis = "Submit" };
		m.skipAll = new SubtitleManager.SkipSubtitles { enabled = true, axis = "Cancel" };
		m.files = new List<TextAsset> { (TextAsset)Resources.Load("Subtitles/kafana") };

		GameObject panel = Obj("SubtitlesUI", o.transform);
		panel.AddComponent<AudioSource>();
		NewText("Titl", panel.transform);
		SubtitlesUI ui = panel.AddComponent<SubtitlesUI>();
		ui.skipSingleText = NewText("Dalje", panel.transform);
		ui.skipAllText = NewText("Preskoci", panel.transform);
		// The name uses i + 1, so index 0 holds "glas 1" and index 19 holds "glas 20".
		ui.conversation = new AudioClip[20];
		for (int i = 0; i < ui.conversation.Length; i++)
			ui.conversation[i] = new AudioClip { name = "glas " + (i + 1) };
		m.ui = ui;

		SubtitleHelper helper = o.AddComponent<SubtitleHelper>();
		helper.mngr = m;
		helper.info = NewText("Info", o.transform, "R: razgovor, T: okidac, Y: jedan red");
		helper.info.enabled = false;
		return m;
	}

	static void Turci(GameObject djoka, GameObject lazyBeg)
	{
		KurciIduUFajt k = Obj("Turci").AddComponent<KurciIduUFajt>();
		k.sendTurkEvery = 3f;
		k.LazyBeg = lazyBeg;
		k.fajtAnimController = new RuntimeAnimatorController("TurcinFajt").Show("attack", 0.3f, "Sablja", 0.3f);
		Turcin("Turcin1", k.transform, 4, 4, djoka);
		Turcin("Turcin2", k.transform, -5, 4, djoka);
	}

	static void Turcin(string name, Transform parent, float x, float z, GameObject djoka)
	{
		GameObject t = Obj(name, parent, x, z);
		t.layer = 9;
		t.AddComponent<CapsuleCollider>();
		t.AddComponent<HPManager>().maxHP = 40;
		t.AddComponent<NavMeshAgent>();
		// The Animator sits on a child at the Turk's own position, and the Sablja weapon hangs
		// from that child. Turcin1 at (4, 4), unrotated, gets Sablja at (4, 4.8); Sablja is also
		// the name passed to Show in Turci.
		GameObject anim = Obj(name + "Anim", t.transform, x, z);
		anim.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("TurcinMiruje");
		EnemyBeh e = t.AddComponent<EnemyBeh>();
		e.enabled = false;
		e.plejer = djoka.transform;
		e.cooldownAfterAttack = 2f;
		e.cooldownAfterHit = 1f;
		e.areaUdarca = Weapon("Sablja", anim, 0.8f, 0.5f, 10, false);
	}

	/// <summary>
	/// LazyBeg, hidden until the last Turk dies: the boss, his path in and his comic panel.
	/// </summary>
	static GameObject Boss(GameObject djoka)
	{
		GameObject lazyBeg = Obj("LazyBeg");
		// Aga stands at (8, 8), the first point of BossPutanja. Topuz sits one unit ahead at (8,
		// 9), inactive, on enemy weapon layer 11.
		GameObject aga = Obj("Aga", lazyBeg.transform, 8, 8);
		aga.layer = 9;
		aga.AddComponent<CapsuleCollider>().radius = 0.6f;
		aga.AddComponent<HPManager>().maxHP = 100;
		aga.AddComponent<NavMeshAgent>().enabled = false;
		Animator anim = aga.AddComponent<Animator>();
		anim.runtimeAnimatorController = new RuntimeAnimatorController("AgaUlaz");
		GameObject topuz = Obj("Topuz", aga.transform, 8, 9, false);
		Trigger(topuz, 0.7f, 11);
		BossWeapon w = topuz.AddComponent<BossWeapon>();
		w.strength = 20;
		w.boss = aga.transform;

		GameObject hpCanvas = Obj("AgaHP", lazyBeg.transform, active: false);
		BossController boss = aga.AddComponent<BossController>();
		boss.enabled = false;
		boss.hpCanvasGO = hpCanvas;
		boss.hpSlider = Obj("AgaHPSlider", hpCanvas.transform).AddComponent<Slider>();
		boss.hpSlider.value = 100;
		boss.plejer = djoka.transform;
		boss.cooldownAfterAttack = 2f;
		boss.cooldownAfterHit = 0.8f;
		boss.areaUdarca = topuz;
		boss.animControllerRuntime = new RuntimeAnimatorController("AgaFajt").Show("attack", 0.3f, "Topuz", 0.3f);

		BossFightManager f = lazyBeg.AddComponent<BossFightManager>();
		// The path runs from Aga's spot (8, 8) through (5, 6) to (3, 3).
		f.bossPutanja = NewPath("BossPutanja", aga, lazyBeg.transform, 8, 8, 5, 6, 3, 3);
		f.bossAnimController = anim;
		f.bossController = boss;

		GameObject strip = Obj("AgaStrip", lazyBeg.transform);
		// A separate list keeps AgaPanel's camera out of intro.cams.
		GameObject panel = Panel("AgaPanel", strip.transform, new List<Camera>(), CamInstance.CamType.Full);
		// Only IsBoss is set on this ViewportTrigger; it sits on the panel at the origin.
		Obj("AgaOkidac", panel.transform).AddComponent<ViewportTrigger>().IsBoss = true;
		// Hidden while loading, so the whole LazyBeg subtree gets no Awake at load and no
		// transcript line; it is returned for Turci to hold.
		lazyBeg.SetActive(false);
		return lazyBeg;
	}
}
