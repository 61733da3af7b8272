/*
 * Plays each disaster on a freshly built level 1 through the stub engine and checks what it does
 * to wood, ground, eggs, glass and dynamite; one further test checks the triangulator's geometry.
 * Level() rebuilds the scene and the prefabs the level controller loads, while Icon<T>() and the
 * Wood, Ground, MakeEgg, Shtrih and Dynamite helpers fill each game object's fields by hand. Input
 * goes through Mouse, which turns a world point into a screen point for Engine.Mouse and steps
 * frames, and through Select, which taps an icon once the layout has settled. Contacts are started
 * and ended explicitly with Engine.Touch and Engine.Part. Results are read from positions,
 * velocities, flags, PlayerPrefs achievement counters and whether a destroyed object compares
 * equal to null.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DisasterTests {
	[Fact]
	public void TriangulatorCutsAConcavePolygonIntoClockwiseTrianglesOfItsArea() {
		// An L shape, counter-clockwise, area 3.
		Vector2[] points = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };
		// Six vertices give four triangles, which is twelve indices.
		int[] indices = new Triangulator(points).Triangulate();

		Assert.Equal(12, indices.Length);
		float total = 0;
		for (int i = 0; i < indices.Length; i += 3) {
			Vector2 a = points[indices[i]], b = points[indices[i + 1]], c = points[indices[i + 2]];
			// Cross product of the edges a→b and a→c. Taken in the input's counter-clockwise
			// order, the corner (0,0),(2,0),(2,1) would give +2, but every emitted triangle must
			// give a negative value, and half its magnitude is that triangle's area.
			float cross = (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
			Assert.True(cross < 0);
			total += -cross / 2;
			Vector2 centre = (a + b + c) / 3;
			// No centroid may lie in the notch of the L, the empty square where both x and y are
			// above 1.
			Assert.False(centre.x > 1 && centre.y > 1);
		}
		// The pieces must add up to the L's area of 3, checked to three decimals.
		Assert.Equal(3f, total, 3);
	}

	// ---- what the level scene and the prefabs hold ----
	static Sprite Spr(int w = 100, int h = 100) {
		return Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = Make.Obj(name, parent);
		go.transform.position = new Vector3(x, y);
		return go;
	}

	static T With<T>(GameObject go, float w = 1, float h = 1, bool trigger = false, bool body = true) where T : Component {
		// The sprite gets w × h × 100 pixels, so at 100 pixels per unit it covers the same w × h
		// world units as the box collider; with body false the object gets no Rigidbody2D.
		go.AddComponent<SpriteRenderer>().sprite = Spr((int)(w * 100), (int)(h * 100));
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		if (body) go.AddComponent<Rigidbody2D>();
		return go.AddComponent<T>();
	}

	/// <summary>Level 1 with its camera, background, controller and the prefabs the controller loads.</summary>
	static ClassLevelController Level() {
		Engine.Reset();
		Make.BuildList();
		SceneManager.LoadScene(1);
		Engine.Step();
		Make.Camera();
		Make.Prefab("disasterControler").AddComponent<ClassIconController>();
		GameObject menu = Make.Prefab("levelMenu");
		ClassLevelMenu lm = menu.AddComponent<ClassLevelMenu>();
		// The two timer texts share one Text and the three buttons share one Button, so every
		// field the menu reads is filled.
		lm.textLevel = lm.textLevelBlack = Obj("timer", Obj("Canvas", menu)).AddComponent<Text>();
		lm.butAds = lm.butShop = lm.butSkip = Obj("but", menu).AddComponent<Button>();
		lm.butAds.gameObject.AddComponent<Image>();
		GameObject panel = Obj("panel", Obj("Canvas", Make.Prefab("nameDisaterInGame")));
		panel.AddComponent<ClassNameDisasterSlider>().textDisaster = panel.AddComponent<Text>();
		GameObject fon = Obj("fon");
		fon.AddComponent<CanvasRenderer>();
		fon.AddComponent<Image>().sprite = Spr();
		fon.AddComponent<ClassPicFon>();
		GameObject level = Obj("level");
		level.AddComponent<SpriteRenderer>();
		ClassLevelController lc = level.AddComponent<ClassLevelController>();
		lc.soundFail = Make.Clip();
		return lc;
	}

	/// <summary>A disaster icon (tag "disaster") with its frame, timer texts and sounds; then the level lays it out.</summary>
	static T Icon<T>() where T : ClassBaseIconDisaster {
		GameObject go = Obj("icon");
		go.tag = "disaster";
		go.AddComponent<RectTransform>().sizeDelta = Vector2.one;
		go.AddComponent<SpriteRenderer>();
		T icon = go.AddComponent<T>();
		icon.picObvodka = Obj("frame", go);
		icon.picObvodka.AddComponent<SpriteRenderer>();
		icon.textTimerW = Make.Text();
		icon.textTimerB = Make.Text();
		icon.soundSelect = icon.soundAction = icon.soundTimerOver = icon.soundTimer = icon.soundButton = icon.soundStandartStart = Make.Clip();
		return icon;
	}

	static T[] All<T>() {
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	static void Mouse(Vector3 world, bool down, int frames = 1) {
		// Engine.Mouse takes screen coordinates, so the world point goes through Camera.main; the
		// pointer then stays in that state for the given number of frames.
		Engine.Mouse(Camera.main.WorldToScreenPoint(world), down);
		Engine.Step(frames);
	}

	/// <summary>Releases the pointer, lets the level lay the icons out, then taps the icon as the player selects it.</summary>
	static void Select(ClassBaseIconDisaster icon) {
		// Releasing at the current pointer position first makes the tap below a fresh press rather
		// than a continued hold.
		Engine.Mouse(Input.mousePosition, false);
		Engine.Step(30);
		Mouse(icon.transform.position, true);
		Mouse(icon.transform.position, false);
	}

	static ClassWood Wood(float x = 0, float y = 0) {
		GameObject go = Obj("wood", null, x, y);
		go.tag = "wood";
		ClassWood wood = With<ClassWood>(go);
		wood.fireCollider = go.AddComponent<CircleCollider2D>();
		wood.particle = go.AddComponent<ParticleSystem>();
		wood.particleBlack = Obj("smoke", go).AddComponent<ParticleSystem>();
		wood.arrWoodsTochedDefould = new ClassWood[0];
		wood.soundBreak = Make.Clip();
		wood.baseImpactToDestroy = 100;
		wood.baseImpactToCrack = 50;
		return wood;
	}

	static ClassGround Ground(GameObject go, float w = 2, float h = 1) {
		go.tag = "ground";
		ClassGround g = With<ClassGround>(go, w, h);
		// Kinematic, so gravity and contacts do not move it; the second box, of the same size, is
		// its trigger.
		go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		g.boxTrigger = go.AddComponent<BoxCollider2D>();
		g.boxTrigger.size = new Vector2(w, h);
		g.boxTrigger.isTrigger = true;
		return g;
	}

	static GameObject Shtrih() {
		GameObject go = Make.Prefab("shtrih");
		go.AddComponent<SpriteRenderer>().sprite = Spr(20, 5);
		return go;
	}

	static Egg MakeEgg(float x, float y = 0) {
		GameObject go = Obj("egg", null, x, y);
		go.tag = "egg";
		Egg egg = With<Egg>(go);
		egg.anim = go.AddComponent<Animator>();
		// One box collider fills both of the egg's collider fields.
		egg.massCircle = egg.biggestCircle = go.GetComponent<BoxCollider2D>();
		egg.tSkelet = Obj("skelet", go);
		egg.tSkelet.AddComponent<SpriteRenderer>();
		egg.eggTresch = Obj("tresch", go);
		egg.eggTresch.AddComponent<SpriteRenderer>();
		egg.eggTresch.AddComponent<Animator>();
		egg.eggTresch.AddComponent<ClassBaseAnimation>();
		egg.eggSliz = Make.Prefab("sliz");
		egg.eggSliz.AddComponent<SpriteRenderer>();
		return egg;
	}

	[Fact]
	public void FireDropsAMeteorWherePressedWhoseBlastIgnitesWood() {
		Level();
		ClassFireDisasterIcon icon = Icon<ClassFireDisasterIcon>();
		GameObject meteor = Make.Prefab("flyingFire");
		ClassFlyingFire ff = With<ClassFlyingFire>(meteor, trigger: true);
		ff.sr = meteor.GetComponent<SpriteRenderer>();
		ff.particleYelow = meteor.AddComponent<ParticleSystem>();
		ff.particleBlack = Obj("smoke", meteor).AddComponent<ParticleSystem>();
		// The meteor's box collider is swapped for a circle trigger, and DestroyImmediate removes
		// the box at once rather than at the end of the frame.
		Object.DestroyImmediate(meteor.GetComponent<BoxCollider2D>());
		meteor.AddComponent<CircleCollider2D>().isTrigger = true;
		ff.fireBlow = Make.Prefab("fireBlow");
		ff.fireBlow.AddComponent<CircleCollider2D>().isTrigger = true;
		ff.fireBlow.AddComponent<ClassBlowFire>();
		icon.flyingFire = meteor;
		ClassWood wood = Wood(2, -2);

		Select(icon);
		// A press and release at (5, 3.5) must not drop a meteor; only the press at the wood's
		// point (2, -2) does.
		Mouse(new Vector3(5, 3.5f), true, 2);
		Mouse(new Vector3(5, 3.5f), false);
		Assert.Null(GameObject.Find("flyingFire(Clone)"));
		Mouse(new Vector3(2, -2), true, 2);
		GameObject fall = GameObject.Find("flyingFire(Clone)");
		Assert.Equal(2f, fall.transform.position.x, 2);
		// The meteor appears at the pressed x but higher than y 5, not at the pointer.
		Assert.True(fall.transform.position.y > 5);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_FIRE));
		Engine.Step();
		// The test expects the spent icon, destroyed one frame after the drop, to compare equal to
		// null.
		Assert.True(icon == null);

		// Instead of waiting for the fall, the meteor is placed on the wood and the contacts are
		// made directly: meteor with wood gives the blast, and blast with wood lights it.
		fall.transform.position = wood.transform.position;
		Engine.Touch(fall, wood.gameObject);
		GameObject blast = GameObject.Find("fireBlow(Clone)");
		Engine.Touch(blast, wood.gameObject);
		Assert.True(wood.isFireing);
	}

	[Fact]
	public void FireballIsPushedToTheHeldPointerSparksOnGroundAndExplodesIgnitingWood() {
		Level();
		ClassIconBallDisaster icon = Icon<ClassIconBallDisaster>();
		GameObject ball = Make.Prefab("fireball");
		ClassFireBall fb = With<ClassFireBall>(ball);
		fb.prefabTrass = Make.Prefab("trace");
		fb.prefabTrass.AddComponent<ClassTraceFireBall>();
		fb.iskra = Make.Prefab("iskra");
		fb.iskra.AddComponent<ClassIskra>();
		fb.blow = Make.Prefab("boom");
		fb.blow.AddComponent<ClassBoom>().soundBlow = Make.Clip();
		icon.fireball = ball;
		ClassWood wood = Wood(3, 0);
		GameObject ground = Obj("ground", null, 0, -3);
		With<ClassGroundBase>(ground, 4, 1, body: false);

		Select(icon);
		// Deselected and selected again before the ball comes: still one ball.
		Mouse(icon.transform.position, true);
		Mouse(icon.transform.position, false);
		Mouse(icon.transform.position, true);
		Mouse(icon.transform.position, false);
		// Fifty frames for the ball to appear; the two extra taps must not have made a second one.
		Engine.Step(50);
		Assert.Single(All<ClassFireBall>());
		GameObject clone = GameObject.Find("fireball(Clone)");
		Assert.NotNull(clone);
		// Holding the pointer at (3, 0) for eight frames must push the ball toward positive x.
		Mouse(new Vector3(3, 0), true, 8);
		Assert.True(clone.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_FIREBALL));

		// Touching the ground makes a spark one frame later; that contact is ended before the wood
		// contact.
		Engine.Touch(clone, ground);
		Engine.Step();
		Assert.NotNull(GameObject.Find("iskra(Clone)"));
		Engine.Part(clone, ground);
		Engine.Touch(clone, wood.gameObject, new Vector2(1, 0));
		Engine.Step();
		// Hitting the wood destroys the ball and spends the icon within one frame, and the blast
		// left behind lights the wood.
		Assert.True(clone == null);
		Assert.True(icon == null);
		Engine.Touch(GameObject.Find("boom(Clone)"), wood.gameObject);
		Assert.True(wood.isFireing);
	}

	[Fact]
	public void FloodRisesWetsWhatItReachesThenSinksAndEndsTheIcon() {
		Level();
		ClassIconWaterDisaster icon = Icon<ClassIconWaterDisaster>();
		icon.waterLine = Make.Prefab("waterLine");
		icon.water = Make.Prefab("water");
		icon.water.tag = "water";
		// The water is an 18 × 2 trigger without a Rigidbody2D.
		With<ClassWaterDisaster>(icon.water, 18, 2, true, false);
		ClassWood wood = Wood();

		Select(icon);
		// Selecting shows the water line; the press replaces it with the water itself.
		Assert.NotNull(GameObject.Find("waterLine(Clone)"));
		Mouse(Vector3.zero, true, 2);
		Assert.Null(GameObject.Find("waterLine(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_FLOOD));
		GameObject water = GameObject.Find("water(Clone)");
		float low = water.transform.position.y;
		Engine.Step(100);
		// After 100 frames the water must stand more than one unit above where it appeared.
		Assert.True(water.transform.position.y > low + 1);

		Engine.Touch(water, wood.gameObject);
		Assert.True(wood.isInWaterNow);
		Engine.Part(water, wood.gameObject);
		Assert.False(wood.isInWaterNow);
		// Over 1200 more frames the water must sink below its starting height and the icon must be
		// spent.
		Engine.Step(1200);
		Assert.True(water.transform.position.y < low);
		Assert.True(icon == null);
	}

	[Fact]
	public void WindBlowsFromThePressedHalfUntilItsTimerEnds_OnlyAnotherWindTakesOver() {
		Level();
		ClassWindDisaster icon = Icon<ClassWindDisaster>(), next = Icon<ClassWindDisaster>();
		// Both icons share the arrow and the vetrinka prefab.
		next.strelkaWind = icon.strelkaWind = Make.Prefab("strelkaWind");
		icon.strelkaWind.AddComponent<ClassStrelkaWind>().hint = Obj("hint", icon.strelkaWind);
		next.objVetrinka = icon.objVetrinka = Make.Prefab("vetrinka");
		ClassWood wood = Wood();

		Select(icon);
		Assert.NotNull(GameObject.Find("strelkaWind(Clone)"));
		Mouse(new Vector3(-3, 0), true, 5);
		Assert.Null(GameObject.Find("strelkaWind(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_WIND));
		Assert.NotNull(GameObject.Find("vetrinka(Clone)"));
		// A press left of centre must leave the wood moving toward negative x.
		Assert.True(wood.body.velocity.x < 0);

		Select(next);
		// A second wind pressed on the right half spends the first icon at once and turns the
		// wood's velocity back toward positive x.
		Mouse(new Vector3(3, 0), true, 3);
		Assert.True(icon == null);
		float v = wood.body.velocity.x;
		Engine.Step(5);
		Assert.True(wood.body.velocity.x > v);
		// After 300 frames the second wind is spent too; zeroing the velocity and stepping once
		// checks that no wind is still pushing.
		Engine.Step(300);
		Assert.True(next == null);
		wood.body.velocity = Vector2.zero;
		Engine.Step();
		Assert.Equal(0f, wood.body.velocity.x);
	}

	[Fact]
	public void TectonicShiftDragsAGhostUpToTheNeighbourAndMovesTheGroundThere() {
		Level();
		ClassTectonicDisaster icon = Icon<ClassTectonicDisaster>();
		icon.shtrih = Shtrih();
		ClassGround ground = Ground(Obj("ground", null, -2, -2));
		// A second 2-wide ground centred at x 3, so its left edge is at 2.
		Ground(Obj("rock", null, 3, -2));

		Select(icon);
		Mouse(new Vector3(-2, -2), true, 2);
		GameObject ghost = GameObject.Find("tempGround");
		Mouse(new Vector3(4, -2), true, 3);
		// A 2-wide ghost touching x 2 would be centred at 1; it is expected to stop at 0.95, just
		// short of the neighbour.
		Assert.Equal(0.95f, ghost.transform.position.x, 2);
		Mouse(new Vector3(4, -2), false);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_TECTONIC_H));
		Engine.Step(250);
		// 250 frames later the real ground has moved to 0.9, and both the ghost and the icon are
		// gone.
		Assert.Equal(0.9f, ground.transform.position.x, 2);
		Assert.True(ghost == null);
		Assert.True(icon == null);
	}

	[Fact]
	public void TectonicLiftRaisesTheGroundToItsUpperLimit() {
		Level();
		ClassTectonicDisasterUpDown icon = Icon<ClassTectonicDisasterUpDown>();
		icon.shtrih = Shtrih();
		ClassGround ground = Ground(Obj("ground", null, 0, -2));
		// The limit object is at y 1 and the ground is 1 tall, so at the expected 0.4 the ground's
		// top edge sits at 0.9, below the limit.
		ground.limitTectonicUp = Obj("limit", null, 0, 1);

		Select(icon);
		Mouse(new Vector3(0, -2), true, 2);
		// The drag reaches y 3, beyond the limit, yet the ground must end lower.
		Mouse(new Vector3(0, 3), true, 3);
		Mouse(new Vector3(0, 3), false);
		Engine.Step(250);
		Assert.Equal(0.4f, ground.transform.position.y, 2);
		Assert.True(icon == null);
	}

	[Fact]
	public void EarthquakeShakesThePressedGroundWithGrowingThenShrinkingSwings() {
		Level();
		ClassSeismaDisaster icon = Icon<ClassSeismaDisaster>();
		ClassGround ground = Ground(Obj("ground", null, 0, -2));

		Select(icon);
		Mouse(new Vector3(0, -2), true);
		float first = 0, middle = 0;
		for (int i = 0; i < 80; i++) {
			Engine.Step();
			float d = Mathf.Abs(ground.transform.position.y + 2);
			// d is how far the ground is from its rest height of -2; the largest swing over steps
			// 0 to 19 is compared with the largest over steps 61 to 79.
			if (i < 20) first = Mathf.Max(first, d); else if (i > 60) middle = Mathf.Max(middle, d);
		}
		Assert.True(middle > first * 2);
		Engine.Step(200);
		// Checked to one decimal, so the ground must settle back near -2.
		Assert.Equal(-2f, ground.transform.position.y, 1);
		Assert.True(icon == null);
	}

	[Fact]
	public void LandslideKnifeFollowsThePointerAndTheReleaseSplitsTheGround() {
		Level();
		ClassLandDisaster icon = Icon<ClassLandDisaster>();
		icon.nozh = Make.Prefab("nozh");
		icon.nozh.AddComponent<SpriteRenderer>().sprite = Spr(20, 100);
		icon.nozh.AddComponent<ClassNozhRazlom>();
		// A 4-wide ground from x -2 to 2, with a 4-wide groundPart prefab set as its ground field.
		ClassGround ground = Ground(Obj("ground", null, 0, -2), 4);
		ground.ground = Make.Prefab("groundPart");
		Ground(ground.ground, 4);

		Select(icon);
		// With the pointer up, the knife follows it to x 0.5.
		Mouse(new Vector3(0.5f, -2), false, 2);
		Assert.Equal(0.5f, ClassLandDisaster.cloneNozh.transform.position.x, 2);
		Mouse(new Vector3(0.5f, -2), true);
		Mouse(new Vector3(0.5f, -2), false);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_LANDSLIDE));
		Engine.Step(8);
		Assert.True(ground == null);
		float[] xs = All<ClassGround>().Select(g => g.transform.position.x).OrderBy(x => x).ToArray();
		// The pieces are rounded to one decimal before comparing, so they must lie near -0.8 and
		// 1.3, on the two sides of the cut at 0.5.
		Assert.Equal(new[] { -0.8f, 1.3f }, xs.Select(x => Mathf.Round(x * 10) / 10));
		Assert.True(icon == null);
	}

	[Fact]
	public void HailFallsAtEveryScreenXOnceAndEachStoneBreaksOnItsFirstContact() {
		Level();
		ClassGradDisasterIcon icon = Icon<ClassGradDisasterIcon>();
		GameObject cloud = Make.Prefab("objOblGradd");
		Sprite sky = Spr();
		sky.name = "oblGrad";
		cloud.AddComponent<SpriteRenderer>().sprite = sky;
		cloud.AddComponent<ClassObjGrad>();
		icon.itemGrad = Make.Prefab("itemGrad");
		icon.itemGrad.AddComponent<SpriteRenderer>().sprite = Spr();
		icon.itemGrad.AddComponent<CircleCollider2D>();
		icon.itemGrad.AddComponent<Rigidbody2D>();
		icon.itemGrad.AddComponent<ClassGrad>().anim = icon.itemGrad.AddComponent<Animator>();

		Select(icon);
		Assert.NotNull(GameObject.Find("objOblGradd(Clone)"));
		Mouse(Vector3.zero, true, 2);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_GRAD));
		Engine.Step(80);
		ClassGrad stone = All<ClassGrad>()[0];
		// New wood ignores hits for its first 20 steps; a contact kept past them would break it.
		ClassWood wood = Wood();
		Engine.Touch(stone.gameObject, wood.gameObject, new Vector2(0, 4));
		Engine.Step(30);
		// After its contact the stone's Rigidbody2D is gone, and the wood must not have started to
		// break.
		Assert.Null(stone.GetComponent<Rigidbody2D>());
		Assert.False(wood.isDestroyStart);
		// stopAnim is called directly, then the stone must be gone within 1200 frames.
		stone.stopAnim();
		Engine.Step(1200);
		Assert.True(stone == null);
		float[] xs = All<ClassGrad>().Select(g => g.transform.position.x).ToArray();
		// No two stones share an x, and more than 90 fell, one for each screen x.
		Assert.Equal(xs.Length, xs.Distinct().Count());
		Assert.True(xs.Length > 90);
		Assert.True(icon == null);
		Engine.Step(200);
		Assert.Null(GameObject.Find("objOblGradd(Clone)"));

		// On a low-end device the cloud comes half as large again, once.
		ClassGameManager.Instance.isLowDevice = true;
		float scale = ClassObjGrad.Instance.transform.localScale.x;
		ClassGameManager.Instance.isLowDevice = false; // a plain object, which no reset renews
		Assert.Equal(1.5f, scale, 3);
	}

	[Fact]
	public void BeesAttackThePressedEggBreakItTakeTheNextAndDrownEndingTheIcon() {
		Level();
		ClassIconBeeDisaster icon = Icon<ClassIconBeeDisaster>();
		icon.uley = Make.Prefab("uley");
		icon.uley.AddComponent<ClassUley>();
		GameObject bee = Obj("bee", icon.uley);
		bee.tag = "bee";
		With<ClassBee>(bee);
		Obj("wings", bee).AddComponent<SpriteRenderer>().gameObject.AddComponent<ClassBeeWings>();
		Egg first = MakeEgg(-2), next = MakeEgg(3);
		first.countBeeTouch = 4;
		GameObject water = Obj("water");
		water.tag = "water";
		water.AddComponent<BoxCollider2D>().isTrigger = true;

		Select(icon);
		GameObject swarm = GameObject.Find("bee");
		Mouse(new Vector3(-2, 0), true);
		Mouse(new Vector3(-2, 0), false);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_SWARM));
		ClassBee b = swarm.GetComponent<ClassBee>();
		Engine.Step();
		// One frame after the press, the swarm must fly toward the egg at x -2.
		Assert.True(b.body.velocity.x < 0);
		// Five separate contacts, each held for three frames and then ended; the egg has started
		// cracking after the second and is gone after the last.
		for (int i = 0; i < 5; i++) {
			Engine.Touch(swarm, first.gameObject);
			Engine.Step(3);
			Engine.Part(swarm, first.gameObject);
			if (i == 1) Assert.True(first.isCrakStart);
		}
		Engine.Step();
		Assert.True(first == null);
		// With the first egg gone, the swarm takes the egg at x 3 as its aim.
		Assert.Same(next.gameObject, b.curAim);

		Engine.Touch(swarm, water);
		// Touching water ends the swarm and the icon within 240 frames.
		Engine.Step(240);
		Assert.True(swarm == null);
		Assert.True(icon == null);
	}

	[Fact]
	public void EpidemicFromAPressedEggInfectsEggsInItsAreaAndBreaksIt() {
		Level();
		ClassIconEpidemDisaster icon = Icon<ClassIconEpidemDisaster>();
		Egg sick = MakeEgg(-2), near = MakeEgg(0);
		// Both eggs share the distance and area prefabs; the area is a 3 × 3 trigger without a
		// body.
		near.distanceEpidem = sick.distanceEpidem = Make.Prefab("distance");
		near.areaEpidem = sick.areaEpidem = Make.Prefab("area");
		With<ClassEpidemArea>(sick.areaEpidem, 3, 3, true, false);

		Select(icon);
		Mouse(new Vector3(-2, 0), true);
		// While the press is held the distance marker shows; the release starts the epidemic and
		// spends the icon.
		Assert.NotNull(GameObject.Find("distance(Clone)"));
		Mouse(new Vector3(-2, 0), false);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassAchievements.USE_EPIDEMIC));
		Assert.True(icon == null);
		GameObject area = GameObject.Find("area(Clone)");
		Engine.Touch(area, near.gameObject);
		// The egg inside the area is infected after 120 frames, and the sick egg breaks within 170
		// more.
		Engine.Step(120);
		Assert.True(near.isEpidemAction);
		Engine.Step(170);
		Assert.True(sick == null);
	}

	[Fact]
	public void DynamiteHitCountsDownThenItsBlastCutsJointsAndPushes_FireBlastAtOnce() {
		Level();
		Icon<ClassSeismaDisaster>();
		GameObject blow = Make.Prefab("blow");
		blow.AddComponent<CircleCollider2D>().isTrigger = true;
		blow.AddComponent<ClassBlow>().soundBlow = Make.Clip();
		// Both sticks share one blast prefab; the box sits 1 unit to their right, with a
		// FixedJoint2D for the blast to cut.
		ClassDymanit dyn = Dynamite(blow), other = Dynamite(blow);
		ClassDynamicObjects box = With<ClassDynamicObjects>(Obj("box", null, 1, 0));
		box.gameObject.AddComponent<FixedJoint2D>();

		Engine.Step(21);
		Engine.Touch(dyn.gameObject, box.gameObject, new Vector2(0.1f, 0));
		string shown = "";
		for (int i = 0; i < 80; i++) {
			Engine.Step();
			// A shown text is appended only when it differs from the last one kept, and every
			// string ends with the empty text, so an empty timer is never added; a countdown shown
			// as 3, 3, 2, 1, 0 reads 3210.
			if (dyn.textTimer.enabled && !shown.EndsWith(dyn.textTimer.text)) shown += dyn.textTimer.text;
		}
		Assert.Equal("3210", shown);
		GameObject blast = GameObject.Find("blow(Clone)");
		Engine.Touch(blast, box.gameObject);
		// Twelve frames for the blast to cut the joint and push the box away from the dynamite,
		// toward positive x.
		Engine.Step(12);
		Assert.Null(box.GetComponent<FixedJoint2D>());
		Assert.True(box.body.velocity.x > 0);
		// onMiddle is called directly, and the dynamite is gone one frame later.
		blast.GetComponent<ClassBlow>().onMiddle();
		Engine.Step();
		Assert.True(dyn == null);

		GameObject area = Obj("area");
		area.AddComponent<BoxCollider2D>().isTrigger = true;
		area.AddComponent<ClassAreaDynamitStartTimer>();
		Engine.Touch(area, other.gameObject);
		// The start-timer area shows 3 at once, without stepping.
		Assert.Equal("3", other.textTimer.text);
		GameObject fire = Obj("fireBlast");
		fire.AddComponent<CircleCollider2D>().isTrigger = true;
		fire.AddComponent<ClassBlowFire>();
		Engine.Touch(fire, other.gameObject);
		// The fire blast sets the second stick off at once: the first blast, still present, plus
		// the new one make two.
		Assert.Equal(2, All<ClassBlow>().Length);

		// A flame lights the fuse, as a hit does.
		ClassDymanit lit = Dynamite(blow);
		GameObject flame = Obj("flame");
		flame.AddComponent<CircleCollider2D>().isTrigger = true;
		flame.AddComponent<ClassFire>().soundFire = Make.Clip();
		Engine.Step();
		Engine.Touch(flame, lit.gameObject);
		// 45 frames after the flame the timer still reads 3; within 80 more frames exactly one
		// more blast appears.
		Engine.Step(45);
		Assert.Equal("3", lit.textTimer.text);
		int blasts = All<ClassBlow>().Length;
		Engine.Step(80);
		Assert.Equal(blasts + 1, All<ClassBlow>().Length);
	}

	static ClassDymanit Dynamite(GameObject blow) {
		ClassDymanit dyn = With<ClassDymanit>(Obj("dynamite"));
		dyn.textTimer = Make.Text();
		dyn.soundFitil = Make.Clip();
		dyn.blow = blow;
		return dyn;
	}

	[Fact]
	public void FireBurnsWoodWhichSpreadsAndBreaks_WaterPutsItOut_OilLeavesFire() {
		Level();
		Icon<ClassSeismaDisaster>();
		ClassWood wood = Wood(), linked = Wood(1), wet = Wood(-1);
		// The linked wood is listed as touching the first one and is never touched by a flame
		// itself.
		wood.arrWoodsTochedDefould = new[] { linked };
		GameObject fire = Make.Prefab("fire");
		fire.AddComponent<CircleCollider2D>().isTrigger = true;
		fire.AddComponent<ClassFire>().soundFire = Make.Clip();
		ClassMaslo oil = With<ClassMaslo>(Obj("oil", null, 2, 0));
		oil.fire = fire;
		GameObject flame = Object.Instantiate(fire);

		Engine.Step();
		Engine.Touch(flame, wood.gameObject);
		Engine.Touch(flame, wet.gameObject);
		Engine.Touch(flame, oil.gameObject, new Vector2(9, 9));
		Engine.Step(101);
		// After 101 frames both touched woods burn, and the linked one has not caught yet.
		Assert.True(wood.isFireing && wet.isFireing);
		Assert.False(linked.isFireing);
		GameObject water = Obj("triggerWater");
		With<ClassWaterDisaster>(water, 18, 2, true, false);
		Engine.Touch(water, wet.gameObject);
		// Water puts the wet wood out at once.
		Assert.False(wet.isFireing);
		Engine.Step(100);
		Assert.True(linked.isFireing);
		Assert.True(oil == null);
		// Two fires: the flame thrown at the start and the one the oil left behind.
		Assert.Equal(2, All<ClassFire>().Length);
		Engine.Step(200);
		Assert.True(wood == null);
		// After 200 more frames the first wood has burnt away, while the wood put out by water is
		// still there.
		Assert.True(wet != null);

		// Out of the water a fire blast lights it again at its full rate, and water puts it out again.
		Engine.Part(water, wet.gameObject);
		GameObject blast = Obj("fireBlast");
		blast.AddComponent<CircleCollider2D>().isTrigger = true;
		blast.AddComponent<ClassBlowFire>();
		Engine.Touch(blast, wet.gameObject);
		Engine.Step(25);
		Assert.True(wet.isFireing);
		Assert.True(wet.particle.emission.rate.constant > 30);
		Engine.Touch(water, wet.gameObject);
		Assert.False(wet.isFireing);
	}

	[Fact]
	public void CrackAreaAndHitsBreakGlassByItsThresholdsIntoFadingDebris() {
		Level();
		Icon<ClassSeismaDisaster>();
		GameObject glassObj = Obj("glass");
		ClassGlass glass = With<ClassGlass>(glassObj);
		glass.picCrak = Spr(10, 10);
		glass.arrTresk = new[] { Make.Clip(), Make.Clip(), Make.Clip() };
		glass.arrBreak = new[] { Make.Clip(), Make.Clip(), Make.Clip(), Make.Clip(), Make.Clip() };
		glass.oskolki = Make.Prefab("oskolki");
		glass.oskolki.AddComponent<ClassOskolkiMasloAll>();
		for (int i = 0; i < 2; i++) With<ClassOskolok>(Obj("piece", glass.oskolki));
		GameObject area = Obj("areaCrack");
		area.AddComponent<BoxCollider2D>().isTrigger = true;
		area.AddComponent<ClassAreaCrack>().kToDestroy = 2;
		GameObject stone = Obj("stone");
		stone.AddComponent<BoxCollider2D>();

		Engine.Step(21);
		Engine.Touch(area, glassObj);
		Assert.Same(glass.picCrak, glassObj.GetComponent<SpriteRenderer>().sprite);
		// The crack area swaps in the cracked sprite and sets the glass's destroy threshold to
		// 3.75.
		Assert.Equal(3.75f, glass.impactToDestroy);
		Engine.Step(60);
		Assert.True(area == null);
		// A contact with vector (0.5, 0) must leave the glass whole after 5 frames; once ended and
		// made again with (0.7, 0), it breaks within 10.
		Engine.Touch(stone, glassObj, new Vector2(0.5f, 0));
		Engine.Step(5);
		Assert.True(glassObj != null);
		Engine.Part(stone, glassObj);
		Engine.Touch(stone, glassObj, new Vector2(0.7f, 0));
		Engine.Step(10);
		Assert.True(glassObj == null);
		GameObject debris = GameObject.Find("oskolki(Clone)");
		// The debris's first piece must be moving, and the whole debris fades out within 150
		// frames.
		Assert.True(debris.transform.GetChild(0).GetComponent<Rigidbody2D>().velocity.magnitude > 0);
		Engine.Step(150);
		Assert.True(debris == null);
	}

	[Fact]
	public void TectonicFingerShowsOnSelectionAndItsGeneratedDragMovesOnlyTheGhost() {
		Level();
		ClassTectonicDisaster icon = Icon<ClassTectonicDisaster>();
		icon.shtrih = Shtrih();
		ClassGround ground = Ground(Obj("ground", null, -2, -2));
		GameObject hand = Obj("finger", null, -2, -2);
		ClassFingerMoveGround finger = hand.AddComponent<ClassFingerMoveGround>();
		finger.groundForMove = ground;
		finger.arrPointsMove = new[] { new Vector2(1, -2) };
		GameObject clip = Obj("anim", hand);
		ClassAnimFingerMoveGround anim = finger.animFingerMoveGround = clip.AddComponent<ClassAnimFingerMoveGround>();
		anim.anim = clip.AddComponent<Animator>();
		icon.lookingObjectForTempGround = finger;
		GameObject hint = Obj("hint");
		hint.AddComponent<ClassHintText>();
		GameObject tutorial = Obj("tutorial");
		tutorial.AddComponent<ClassTutorealDynamit2>();

		Engine.Step();
		// Before selection the finger is hidden and the tutorial object is active.
		Assert.False(hand.activeSelf);
		Assert.True(tutorial.activeSelf);
		Select(icon);
		Assert.True(hand.activeSelf);
		Engine.Step(3);
		// Three frames after selection the hint object is gone.
		Assert.True(hint == null);
		// fingerDown, animFingerUp and animHasEnded are called directly in place of the finger
		// animation.
		anim.fingerDown();
		Engine.Step(80);
		GameObject ghost = GameObject.Find("tempGround");
		// The generated drag moves the ghost toward the finger's target point at x 1.
		Assert.True(ghost.transform.position.x > 0.8f);
		anim.animFingerUp();
		anim.animHasEnded();
		Engine.Step();
		Assert.True(ghost == null);
		Assert.Equal(-2f, hand.transform.position.x);
		Assert.Equal(-2f, ground.transform.position.x);
		// The ghost is removed, the finger and the ground stay at x -2, and no tectonic use is
		// counted.
		Assert.Equal(0, PlayerPrefs.GetInt(ClassAchievements.USE_TECTONIC_H));

		Mouse(new Vector3(-2, -2), true, 3);
		// A real press hides the finger, and its release shows it again.
		Assert.False(hand.activeSelf);
		Mouse(new Vector3(-2, -2), false);
		Assert.True(hand.activeSelf);
		tutorial.GetComponent<ClassTutorealDynamit2>().endAnim();
		Engine.Step();
		// endAnim removes the tutorial object one frame later.
		Assert.True(tutorial == null);
	}
}
