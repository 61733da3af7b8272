/*
 * Breakable egg that dies by fire, by drowning, by bee attacks or by impacts, with each kind of
 * impact scaled by its own factor. Static lists hold all eggs and the bad eggs, so that
 * TestMouseNeast can pick the egg nearest the pointer and StartSmehAllBad can animate the living
 * bad ones. A death by fire or water fades the egg in dieInWater and leaves the body on the level,
 * where a later contact with destoryFromTagObject shatters it. Every broken egg adds to a counter
 * saved in PlayerPrefs and to a static session counter. Start subscribes to the level's mouse
 * events and destroy unsubscribes, so the two calls must stay paired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Egg : EggEpidem {

	
	/// <summary>
	/// Notification names posted with this egg's GameObject when the egg dies, gets the press, or
	/// is released.
	/// </summary>
	static public string EGG_DIE = "EGG_DIE";
	static public string EGG_MOUSE_DOWN = "EGG_MOUSE_DOWN";
	static public string EGG_MOUSE_UP = "EGG_MOUSE_UP";

	public float baseImpactToDestroy = 10;
	public float baseImpactToCrack = 5;

	public int countBeeTouch = 40;

	public float kBreakStone = 5;
	public float kBreakRock = 5;
	public float kBreakEgg = 1;
	public float kBreakWood = 1;
	public float kBreakGlass = 1;
	public float kCrackGround = 1;

	private bool isOscolokWithSliz = true;

	/// <summary>
	/// PlayerPrefs key for the saved count of broken eggs.
	/// </summary>
	static public string COUNT_BROKEN_EGGS = "COUNT_BROKEN_EGGS1";
	static public ArrayList ArrEggsBad = new ArrayList();
	/// <summary>
	/// Every started egg, searched by TestMouseNeast and cleared in destroy.
	/// </summary>
	static private List<Egg> ArrAllEgs = new List<Egg>();
	/// <summary>
	/// Incremented in each Start, so each egg gets the next idd in start order.
	/// </summary>
	static private int ID = 0;
	/// <summary>
	/// Counts bad eggs in Start; nothing in this class decreases it.
	/// </summary>
	static public int CountAngryEggsOnLevel = 0;
	static public int CountBrokenForAchi = 0;
	public GameObject eggSliz;
	public GameObject eggTresch;

	public GameObject ignorForDestroy;
	public GameObject ignorForCrack;

	/// <summary>
	/// Number of consecutive underwater physics steps that drowns the egg; it is compared with
	/// timeInWater in testDieInWater.
	/// </summary>
	public float liveInWater = 170;//200 ранше
	public bool isOnlyStandartReactOnVeter = false;
	public bool isDestroyFromRock = false;
	public bool isRemovePeremIfJointBodyNull = false;

	[HideInInspector]
	public bool isGoodEgg = false;

	private int currentCountBeeTouch = 0;

	/// <summary>
	/// Physics steps since the last counted collision; it grows in FixedUpdate even while paused.
	/// </summary>
	private int pauseBeeTouch = 0;

	[HideInInspector]
	public int idd = 0;

	[HideInInspector]
	public int timeInWater = 0;
	[HideInInspector]
	public int timeInWaterFixed = 0;

	[HideInInspector]
	public bool isMouseEvent = false;
	[HideInInspector]
	public bool isMousePress = false;
	[HideInInspector]
	public float distMouse = 0;

	public bool isDied = false;

	public FixedJoint2D joint;
	public GameObject peremychka;

	/// <summary>
	/// Set once the egg has died in place by fire or water. It stops removeIfIsLiveFalse from
	/// counting the same death a second time.
	/// </summary>
	private bool isDieadAndStayOnLevel = false;

	public override void Start() {
		base.Start();
		if(isGoodEgg==false)
			CountAngryEggsOnLevel++;

		ID++;
		idd = ID;

		// An inspector value of 200 is replaced by 170.
		if(liveInWater == 200)
			liveInWater = 170;
		
		createOwnPhysicParam(baseImpactToCrack, baseImpactToDestroy);
		// The skeleton stays hidden until a fire or water death shows it.
		tSkelet.SetActive(false);

		if(isGoodEgg==false)
			ArrEggsBad.Add(this);

		// Static bodies ignore wind.
		if(body.bodyType == RigidbodyType2D.Static)
			isReactOnVeter = false;

		NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDown);
		NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_UP, mouseUp);

		ArrAllEgs.Add(this);
	}


	public override void onFireBlow(ClassBlowFire classObjfireBlow) {
		base.onFireBlow(classObjfireBlow);

		if(isStartDie==false)
			startDestroyFromFire();

	}

	/// <summary>
	/// Adds the slime and crack sounds on top of the base off-screen handling.
	/// </summary>
	public override void actionIfOutOfScreen() {
		base.actionIfOutOfScreen();
		ClassSound.InitAndPlay("sliz_2");
		ClassSound.InitAndPlay("treskEgg", 0.5f);
	}

	/// <summary>
	/// Plays the laugh animation on every bad egg that has not started dying.
	/// </summary>
	public static void StartSmehAllBad() {
		foreach (Egg egg in ArrEggsBad) {
			if(!egg.isStartDie) {
				egg.playAnim(ClassEggAnimation.EggAnimSmeh);
			}
		}
	}

	/// <summary>
	/// Only flags this egg as a candidate when the pointer is within 0.9 world units;
	/// TestMouseNeast chooses among the flagged eggs. A dying egg still reacts while its epidemic
	/// is active.
	/// </summary>
	void mouseDown(object sender) {
		if(isStartDie && isEpidemAction==false) 
			return;
		distMouse = getDistMouse();
		if(distMouse < 0.9f) {
			isMouseEvent = true;
		}
	}

	/// <summary>
	/// On release the egg stays a candidate only if it is still within 0.9 units. Otherwise the
	/// flag is cleared and a pending epidemic distance area is cancelled.
	/// </summary>
	void mouseUp(object sender) {
		if(isStartDie && isEpidemAction==false) 
			return;
		distMouse = getDistMouse();
		if(distMouse < 0.9f) {
			isMouseEvent = true;
		}else {
			isMouseEvent = false;
			if(isExistsDistanceArea)
				cancelEpidemDisaster();
		}
	}

	void setMouseDownReal() {
		if(isStartDie && isEpidemAction==false) 
			return;
		isMousePress = true;
		NotificationCenter.getI.postNotification(EGG_MOUSE_DOWN, this.gameObject);
	}

	/// <summary>
	/// EGG_MOUSE_UP is posted only for an egg that actually got the press, so a release is never
	/// reported without a matching down.
	/// </summary>
	void setMouseUpReal() {
		if(isMousePress) {
			isMousePress = false;
			NotificationCenter.getI.postNotification(EGG_MOUSE_UP, this.gameObject);
		}
	}

	/// <summary>
	/// Picks the flagged egg with the smallest stored pointer distance; because the comparison is
	/// strict, the first egg in list order wins a tie. Flags are consumed as they are read. On
	/// release, every egg's press and candidate flags are then reset so no egg stays pressed.
	/// </summary>
	public static void TestMouseNeast(bool isWasDown) {
		float minMouseDist = float.MaxValue;
		Egg nearestEgg = null;
		foreach( Egg eggOne in ArrAllEgs) {
			if(eggOne.isMouseEvent) {
				float curMouseDist = eggOne.distMouse;
				if(curMouseDist < minMouseDist) {
					minMouseDist = curMouseDist;
					nearestEgg = eggOne;
				}
				eggOne.isMouseEvent = false;
			}
		}
		if(nearestEgg != null) {
			if(isWasDown) {
				nearestEgg.setMouseDownReal();
			}else {
				nearestEgg.setMouseUpReal();
			}
		}
		
		if(isWasDown == false) {
			foreach( Egg eggOne in ArrAllEgs) {
				eggOne.isMouseEvent = false;
				eggOne.isMousePress = false;
			}
		}
	}

	
	/// <summary>
	/// Projects the pointer into world space and drops z, so only the x and y distance counts.
	/// </summary>
	private float getDistMouse() {
		Vector3 vMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		vMouse.z = 0;
		return Vector3.Distance(transform.position, vMouse);
	}

	/// <summary>
	/// Counts and announces the death only when dieInWater has not already done it.
	/// </summary>
	public override void removeIfIsLiveFalse() {
		print("Egg removeIfIsLiveFalse");
		base.removeIfIsLiveFalse();

		if(isDieadAndStayOnLevel==false)
		{
			AddCountBroken();
			NotificationCenter.getI.postNotification(EGG_DIE, this.gameObject);
		}
	}
	
	/// <summary>
	/// Skips eggs that are paused, held by a child named perem, or set not to react to wind. Below
	/// 120 deg/s it sets the spin to 130 × coursVeter × kVeter × 1.25, so with both at 1 the spin
	/// becomes 162.5. Above 230 it caps the spin at 230 × coursVeter, and values in between are
	/// left as they are.
	/// </summary>
	public override void effectFromVeter() {
		if(isPause==true)
			return;
		if(transform.Find("perem") != null)
			return;
		if(isReactOnVeter==false)
			return;
		base.effectFromVeter();

		if(isInWaterNow)
			return;
		if(isDied)
			return;
		if(isInWater)
			return;
		if(isOnlyStandartReactOnVeter)
			return;
		var wAbs=Mathf.Abs(body.angularVelocity);
		if(wAbs < 120)
			body.angularVelocity = 130*ClassIconController.coursVeter*kVeter*1.25f;
		else
		if(wAbs > 230)
			body.angularVelocity = 230*ClassIconController.coursVeter;
	}
	
	public override void onFire(ClassFire classObjfire) {
		if(isPause==true)
			return;
		base.onFire(classObjfire);
		
		// Plays the pain animation only when the inherited timeInFire2 is a multiple of 10, not on
		// every fire tick.
		if(timeInFire2 % 10 == 0)
			playAnim(ClassEggAnimation.EggAnimBol);
		ClassLevelController.LevelController.resetTimeWaitLose();
	}
	
	/// <summary>
	/// A fire death reuses the water fade: the skeleton is shown and tinted black, then dieInWater
	/// fades the egg and leaves it on the level.
	/// </summary>
	public override void startDestroyFromFire() {
		isStartDie = true;
		isFireing = true;
		
		ClassLevelController.LevelController.resetTimeWaitLose();
		playAnim(ClassEggAnimation.EggAnimBol);
		tSkelet.SetActive(true);
		tSkelet.GetComponent<SpriteRenderer>().material.color = Color.black;
		
		StartCoroutine("dieInWater");
	}

	/// <summary>
	/// The isStartDie guard makes the egg shatter at most once through this path.
	/// </summary>
	public override void startDestroyFromBlow() {
		if(isAllowDestroyFromBlow==false)
			return;

		if(isStartDie==false) {
			isStartDie = true;
			createOskoloks();
		}
	}
	
	public override void FixedUpdate() {
		base.FixedUpdate();
		pauseBeeTouch++;
		if(isPause==true) {
			return;
		}

		// Removes the connecting piece once, as soon as the joint has lost its connected body;
		// clearing the flag stops any repeat.
		if(isRemovePeremIfJointBodyNull && joint.connectedBody == null && peremychka != null) {
			Destroy(peremychka);
			isRemovePeremIfJointBodyNull = false;
		}
		
		// The drowning check runs only while the water disaster reports rising water and the egg
		// is not already dying.
		if(isStartDie==false && ClassWaterDisaster.IsWaterInAction) { //Если вода поднимается
			testDieInWater();
		}
		
	}
	
	/// <summary>
	/// Resets the drowning counters and water flags, so a later flood starts the count from zero.
	/// </summary>
	public void stopActionWater() {
		timeInWater = 0;
		timeInWaterFixed = 0;
		isLockBaseAnim = false;
		isInWater = false;
		isInWaterNow = false;
	}

	/// <summary>
	/// The egg counts as underwater when the water surface is more than 0.2 above its position.
	/// Each such step adds 1 and each step above water takes 1 back, so with 170, sinking for 100
	/// steps and then surfacing for 10 leaves 80 steps to go.
	/// </summary>
	void testDieInWater() {
		//проверка не потонул ли мяч
		if(ClassWaterDisaster.WaterDisaster.curUpYWater - transform.position.y > 0.2f) {
			isLockBaseAnim = true;
			isInWater = true;
			// The exact equality starts the death only on the step where the counter first reaches
			// the limit.
			if(++timeInWater == liveInWater) {
				isStartDie = true;
				tSkelet.SetActive(true);

				StartCoroutine("dieInWater");
			}
		}else {
			if(timeInWater > 0) {
				timeInWater--;
				isInWater = false;
			}
		}
	}
	
	/// <summary>
	/// Steps alpha down from 1 by 0.05 every 0.05 seconds on each child tagged partEgg, which takes
	/// about a second. The body then stays on the level with changed physics and is counted and
	/// announced as a death.
	/// </summary>
	IEnumerator dieInWater() {

		int countChildren = transform.childCount;
		for (float i = 1f; i >= -0.02f; i -= 0.05f) {
			for (int j = 0; j < countChildren; j++) {
				GameObject child = transform.GetChild(j).gameObject;
				if(child.tag == "partEgg") {
					SpriteRenderer rend = child.GetComponent<SpriteRenderer>();
					// The body child is not faded itself; its child New Sprite is faded in its
					// place.
					if(child.name == "eggTelo") {
						Transform tChild0 = child.transform.Find("New Sprite");
						rend = tChild0.GetComponent<SpriteRenderer>();
					}
					if(rend != null) {
						ClassLevelController.LevelController.resetTimeWaitLose();
						Color color = rend.material.color;
						color.a = i;
						rend.material.color = color;
					}
				}
			}
			yield return new WaitForSeconds(0.05f);
		}

		// Removes massCircle, raises biggestCircle's density to 1.8 and turns off collision
		// damage, so the remains behave as inert weight.
		DestroyObject(massCircle);
		biggestCircle.density = 1.8f;
		
		isAllowDestroyFromCollision = false;

		isDied = true;
		isDieadAndStayOnLevel = true;
		body.angularDrag = 0f;

		body.drag = 0f;

		AddCountBroken();

		print("Egg dieInWater");
		NotificationCenter.getI.postNotification(EGG_DIE, this.gameObject);
	}

	/// <summary>
	/// Any collision counts only when more than one physics step has passed since the last counted
	/// one. Only a bee whose current aim is this egg adds a touch.
	/// </summary>
	public override void OnCollisionEnter2D(Collision2D collision) {
		base.OnCollisionEnter2D(collision);
		if(pauseBeeTouch > 1) {
			pauseBeeTouch = 0;
			if(collision.gameObject.tag == "bee") {
				ClassBee classBee = collision.gameObject.GetComponent<ClassBee>();
				if(classBee != null && classBee.curAim!=null && classBee.curAim.gameObject == gameObject) {
					currentCountBeeTouch++;
					// With 40 allowed touches the egg cracks at touch 20 (integer half), plays the
					// pain animation on every third touch, and shatters at touch 41.
					if(currentCountBeeTouch > countBeeTouch) {
						createOskoloks();
					}else {
						if(currentCountBeeTouch % 3 == 0 && !isStartDie) {
							playAnim(ClassEggAnimation.EggAnimBol);
						}
						if(currentCountBeeTouch == countBeeTouch/2) 
							setCrackFromCollision(null, 0);
						
					}
				}
			}
		}
	}


	public override void inWaterEnter() {
		base.inWaterEnter();
	}
	public override void inWaterExit() {
		base.inWaterExit();
	}

	#region crack

	/// <summary>
	/// Hits from the ignorForCrack object or from bees never crack the egg. The first crack shows
	/// the crack sprite and halves impactToDestroy, so 10 becomes 5, and isCrakStart keeps it from
	/// happening again.
	/// </summary>
	override public void setCrackFromCollision(Collision2D collision, float force) {
		if(ignorForCrack != null && collision != null && ignorForCrack == collision.gameObject)
			return;
		if(collision!=null && collision.gameObject != null && collision.gameObject.tag == "bee")
			return;
		if(isCrakStart==false) {
			
			eggTresch.GetComponent<SpriteRenderer>().enabled = true;
			eggTresch.GetComponent<ClassBaseAnimation>().playAnimate();
			impactToDestroy/=2;
			isCrakStart = true;
			if(isStartDie==false)
				playAnim(ClassEggAnimation.EggAnimBol);
		}
		
	}

	#endregion

	/// <summary>
	/// Remains left by a fire or water death shatter, without slime, on touching an object tagged
	/// destoryFromTagObject.
	/// </summary>
	public override void OnCollisionStay2D(Collision2D collision) {
		base.OnCollisionStay2D(collision);

		if(isDieadAndStayOnLevel) {
			if(collision.gameObject.tag == destoryFromTagObject) {
				isOscolokWithSliz = false;
				ClassSound.InitAndPlay("treskEgg", 0.5f);
				createOskoloks();
			}
		}
	}


	/// <summary>
	/// Nothing happens after destruction has started. A rock shatters the egg at once when
	/// isDestroyFromRock is set, and a ship always does.
	/// </summary>
	public override void detectDamage(Collision2D collision, bool isRepeateFromOtherObject=false) {
		if(isDestroyStart == false) {
			GameObject go = collision.gameObject;
			if(isDestroyFromRock) {
				if(go.tag == "rock") {
					createOskoloks();
					return;
				}
			}
			if(go.tag == "ship")
				createOskoloks();
			else
				base.detectDamage(collision, isRepeateFromOtherObject);
		}

	}

	/// <summary>
	/// Slime is placed at the egg's x and lowered by two thirds of its own half-height; a
	/// half-height of 0.6 puts it 0.4 below the egg.
	/// </summary>
	override public void createOskoloks() {
		if(isOscolokWithSliz) {
			GameObject sliz = Instantiate(eggSliz);
			float slizHalfHeight = sliz.GetComponent<SpriteRenderer>().bounds.extents.y;
			float y =transform.position.y - slizHalfHeight/1.5f;
			sliz.transform.position = new Vector3(transform.position.x, y, 0f);
			sliz.transform.localScale = new Vector3(1.2f, 1.2f, 0f);
			ClassLevelController.LevelController.resetTimeWaitLose();
		}
		soundTresk.play(0.1f);
		isDied = true;
		base.createOskoloks();
	}

	/// <summary>
	/// Hail (tag grad) cracks the egg on its first hit and shatters it on the next, whatever the
	/// force. Ground only cracks, and only when the force exceeds impactToCrack, unless ground is
	/// the destroying tag. Bee hits never reach the base damage.
	/// </summary>
	public override void setDamageFromCollision(Collision2D collision, float force) {
		if(ignorForDestroy != null && ignorForDestroy == collision.gameObject)
			return;
		if(collision.gameObject.tag == "grad") {
			if(isCrakStart==false) {
				setCrackFromCollision(null, 0);
			}else {
				createOskoloks();
			}
			return;
		}

		if(collision.gameObject.tag == "ground" && destoryFromTagObject != "ground") {
			if(force > impactToCrack) {
				setCrackFromCollision(null, 0);
			}
		}else {
			if(collision.gameObject.tag != "bee") {
				base.setDamageFromCollision(collision, force);
			} else {
				if(collision.gameObject.tag == "egg" && kBreakEgg == 0f && force > impactToCrack)
					setCrackFromCollision(null, 0);   
			}
		}
	}
	
	
	/// <summary>
	/// Scales the base impact by the factor for the other object's tag. Tags are exclusive, so at
	/// most one factor applies: a stone hit of 2 with kBreakStone 5 becomes 10.
	/// </summary>
	public override float getForceCollideObject(Collision2D collision) {
		float impactCollision = base.getForceCollideObject(collision);
		if(collision.gameObject.tag == "stone") {
			impactCollision *= kBreakStone;
		}
		if(collision.gameObject.tag == "rock") {
			impactCollision *= kBreakRock;
		}
		if(collision.gameObject.tag == "egg") {
			impactCollision *= kBreakEgg;
		}
		if(collision.gameObject.tag == "wood") {
			impactCollision *= kBreakWood;
		}
		if(collision.gameObject.tag == "glass") {
			impactCollision *= kBreakGlass;
		}
		if(collision.gameObject.tag == "ground") {
			impactCollision *= kCrackGround;
		}
		return impactCollision;
	}
	
	/// <summary>
	/// Damage passed on from another object always shatters the egg.
	/// </summary>
	public override void destoyFromOtherObject() {
		createOskoloks();
	}

	
	public static int GetCountBroken() {
		return PlayerPrefs.GetInt(COUNT_BROKEN_EGGS, 0);
	}
	
	/// <summary>
	/// Raises both the saved total and the static session count by one.
	/// </summary>
	public static void AddCountBroken() {
		int count = GetCountBroken()+1;

		PlayerPrefs.SetInt(COUNT_BROKEN_EGGS, count);

		CountBrokenForAchi++;
	}

	/// <summary>
	/// The isDestroyWas guard makes a repeat call do nothing. Teardown unsubscribes from the mouse
	/// events added in Start, stops the fade coroutine and removes the egg from both static lists,
	/// so later static calls never reach it.
	/// </summary>
	public override void destroy() {
		if(isDestroyWas) {
			return;
		}
		isDied = true;
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDown);
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, mouseUp);
		
		StopCoroutine("dieInWater");
		isStartDie = true;
		ArrEggsBad.Remove(this);

		ArrAllEgs.Remove(this);

		base.destroy();
	}
}
