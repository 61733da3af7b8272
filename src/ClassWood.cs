/*
 * Wood piece that can burn: lighting it enables a fire trigger, ramps up fire and smoke particles
 * and chars the sprite, and after a burn-out delay shatters it into shards. Entering water fades
 * the fire instead. Every started piece is kept in a static list so GetIsFireingExists can ask
 * whether any wood is burning. While burning, it marks overlapping destroyable objects and its
 * listed neighbours as standing in fire on each physics step. Collisions skip base damage from
 * bees and can shatter the piece on ship or rock contact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClassWood : ClassDestroyObjects {


	public float baseImpactToDestroy;
	public float baseImpactToCrack;

	/// <summary>
	/// Shared by all pieces: Start adds a piece and OnDestroy removes it, so the scan in
	/// GetIsFireingExists only sees pieces that still exist.
	/// </summary>
	static private List<ClassWood> arrClassWood = new List<ClassWood>();
	
	/// <summary>
	/// Physics steps of burning after charring before the fade starts; with 60 the first wait loop
	/// yields 59 times, because i is incremented before the comparison.
	/// </summary>
	public int timeFireingIfBlack = 60;

	bool isBlack = false;
	private int timeStayNearFireWood;

	public AudioClip soundBreak;
	ClassSound soundFire;

	public Collider2D fireCollider;

	public bool isDestroyFromShip = false;
	public bool isDestroyFromRock = false;

	public ClassWood[] arrWoodsTochedDefould;

	public ParticleSystem particle;
	public ParticleSystem particleBlack;

	ParticleSystem.EmissionModule emissionModule;
	ParticleSystem.EmissionModule emissionModuleBlack;
	
	private float maxRate = 0;
	private float maxRateBlack = 0;

	/// <summary>
	/// Current emission rates. They climb in actionParticle and fall in actionHideParticle or
	/// removeFire, and are kept between burns.
	/// </summary>
	private float curRate = 0;
	private float curRateBlack = 0;

	bool isStartRemoveFireFromWater = false;

	/// <summary>
	/// fireCollider starts disabled so an unlit piece ignites nothing; startDestroyFromFire turns
	/// it on. The emission modules are cached because both coroutines write their rates.
	/// </summary>
	public override void Start() {
		base.Start();
		arrClassWood.Add(this);
		fireCollider.enabled = false;
		
		soundFire = ClassSound.Init("fireDerevo", gameObject);
		createOwnPhysicParam(baseImpactToCrack, baseImpactToDestroy);

		emissionModule = particle.emission;
		emissionModuleBlack = particleBlack.emission;
	}

	/// <summary>
	/// Returns true as soon as one registered piece is burning, and false for an empty list.
	/// </summary>
	public static bool GetIsFireingExists()
	{
		foreach(ClassWood classWood in arrClassWood)
		{
			if(classWood.isFireing)
				return true;
		}
		return false;
	}
	
	public override void onFireBlow(ClassBlowFire classObjfireBlow) {
		base.onFireBlow(classObjfireBlow);
		startDestroyFromFire();
	}

	/// <summary>
	/// Water puts the fire out: both burn coroutines are stopped so the piece cannot still shatter,
	/// and removeFire only fades the particles.
	/// </summary>
	public override void inWaterEnter() {
		base.inWaterEnter();

		// The flag keeps repeated water entries from starting removeFire again while it is
		// already fading; lighting the piece again clears it.
		if(isFireing && !isStartRemoveFireFromWater) {
			isStartRemoveFireFromWater = true;
			StopCoroutine("actionParticle");
			StopCoroutine("actionHideParticle");
			fireCollider.enabled = false;
			isFireing = false;
			StartCoroutine("removeFire");
		}
	}

	public override void startDestroyFromFire() {

		// A piece already in water cannot be lit.
		if(isInWaterNow)
			return;

		// The isFireing guard makes a second ignition a no-op, so particles and sound start only
		// once per burn.
		if(isFireing==false) {
			print(gameObject+" ClassWood startDestroyFromFire isFireing="+isFireing);
			fireCollider.enabled = true;
			isFireing = true;
			isStartRemoveFireFromWater = false;

			startToBlack(0.2f, 0.01f);
			soundFire.play(1f, false, true);
			ClassLevelController.LevelController.resetTimeWaitLose();

			if(particle != null)
			{
				// Fire ramps up to its inspector rate plus 30, while smoke ramps only to its
				// inspector rate; both start from zero so the flame grows in. The targets are read
				// at the first lighting only, since a fade leaves the rates below zero.
				if(maxRate == 0) {
					maxRate = particle.emission.rate.constant+ 30;
					maxRateBlack = particleBlack.emission.rate.constant;
				}

				emissionModule.rate = new ParticleSystem.MinMaxCurve(0);
				emissionModuleBlack.rate = new ParticleSystem.MinMaxCurve(0);

				StartCoroutine("actionParticle");
			}
		}
	}

	/// <summary>
	/// Adds 2 to each rate per physics step until both reach their targets. With an inspector fire
	/// rate of 10 the target is 40, reached after 20 steps. The loop stops early if the fire goes
	/// out or the piece enters water.
	/// </summary>
	IEnumerator actionParticle()
	{
		particle.Play();
		particleBlack.Play();

		while((curRate < maxRate || curRateBlack < maxRateBlack ) && isFireing)
		{
			if(curRate < maxRate)
				curRate+=2;
			if(curRateBlack < maxRateBlack)
				curRateBlack+=2;
			emissionModule.rate = new ParticleSystem.MinMaxCurve(curRate);
			emissionModuleBlack.rate = new ParticleSystem.MinMaxCurve(curRateBlack);
			if(isInWaterNow)
				break;
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Runs when the charring finishes. It does nothing unless the piece is still burning, and it
	/// starts the burn-out only when isAllowDestroyFromFire is set.
	/// </summary>
	public override void endActionBlack() {
		if(isFireing==false)
			return;
		isBlack = true;
		ClassLevelController.LevelController.resetTimeWaitLose();
		if(isAllowDestroyFromFire)
			StartCoroutine("actionHideParticle");
	}

	/// <summary>
	/// Three stages, each checking isFireing so water can cut them short: a wait of
	/// timeFireingIfBlack-1 steps, a fade by 3 per step, then 4 more steps before the shatter.
	/// </summary>
	IEnumerator actionHideParticle()
	{
		//пережигание
		for( int i=0; ++i<timeFireingIfBlack && isFireing; ) 
			yield return new WaitForFixedUpdate();
		ClassLevelController.LevelController.resetTimeWaitLose();

		// The decrement happens in the condition, so the fade ends once curRate would drop to -30
		// or below; from 40 that takes 23 steps. Smoke falls by the same amount but is not bounded
		// here.
		for(; (curRate-=3) > -30 && isFireing; ) {
			curRateBlack-=3;
			emissionModule.rate = new ParticleSystem.MinMaxCurve(curRate);
			emissionModuleBlack.rate = new ParticleSystem.MinMaxCurve(curRateBlack);
			yield return new WaitForFixedUpdate();
		}
		ClassLevelController.LevelController.resetTimeWaitLose();
		// curRate is reused as a step counter: the increments to 1, 2, 3 and 4 each wait once,
		// which gives a 4-step pause.
		curRate = 0;
		for(; (curRate+=1) < 5 && isFireing; ) yield return new WaitForFixedUpdate();

		//осколки
		if(isFireing)
			createOskoloks();
	}

	/// <summary>
	/// Same fade and pause as the burn-out but without the isFireing checks, and it never shatters
	/// the piece.
	/// </summary>
	IEnumerator removeFire() {

		ClassLevelController.LevelController.resetTimeWaitLose();
		for(; (curRate-=3) > -30; ) {
			curRateBlack-=3;
			emissionModule.rate = new ParticleSystem.MinMaxCurve(curRate);
			emissionModuleBlack.rate = new ParticleSystem.MinMaxCurve(curRateBlack);
			yield return new WaitForFixedUpdate();
		}
		
		ClassLevelController.LevelController.resetTimeWaitLose();
		curRate = 0;
		for(; (curRate+=1) < 5; ) yield return new WaitForFixedUpdate();
	}

	/// <summary>
	/// Sets the fire flag on every non-null listed neighbour on each physics step while burning,
	/// without needing any trigger contact.
	/// </summary>
	public override void FixedUpdate() {
		base.FixedUpdate();
		if(isFireing && arrWoodsTochedDefould.Length > 0) {
			foreach(ClassWood classWood in arrWoodsTochedDefould) {
				if(classWood != null) {
					classWood.isStayInFireWoodTrigger = true;
				}
			}
		}
	}

	/// <summary>
	/// Looks for ClassDestroyObjects on the other collider's root object, and falls back to a
	/// ClassBee on the collider's own transform. Targets that are already burning are skipped.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {
		if(isFireing) {
			ClassDestroyObjects classDestroyObjects = other.transform.root.GetComponent<ClassDestroyObjects>();
			if(classDestroyObjects == null) {
				classDestroyObjects = other.transform.GetComponent<ClassBee>();
			}
			if(classDestroyObjects != null && classDestroyObjects.isFireing == false) {
				classDestroyObjects.isStayInFireWoodTrigger = true;
			}
		}
		
	}
	
	/// <summary>
	/// Charred wood gives its shards much weaker values: 0.2 to 0.3 instead of 1.6 to 2.1.
	/// </summary>
	public override Vector2 getImpForOskoloks() {
		if(isBlack) {
			return new Vector2(0.2f, 0.3f);
		}
		return new Vector2(1.6f, 2.1f);
	}
	
	/// <summary>
	/// Bee hits never reach base damage. The ship and rock checks run even for a bee, and each
	/// needs its inspector flag.
	/// </summary>
	public override void detectDamage(Collision2D collision, bool isRepeateFromOtherObject=false) {
		if(collision.gameObject.tag != "bee") {
			base.detectDamage(collision, isRepeateFromOtherObject);
		}
		if(isDestroyFromShip==true) {
			if(collision.gameObject.tag == "ship") {
				createOskoloks();
			}
		}
		if(isDestroyFromRock==true) {
			if(collision.gameObject.tag == "rock") {
				StartCoroutine(waitDestoryFromRock());
			}
		}
	}
	
	/// <summary>
	/// Waits 4 physics steps (i from 1 to 4) before shattering.
	/// </summary>
	IEnumerator waitDestoryFromRock() {
		for(int i=0; ++i<5; )
			yield return new WaitForFixedUpdate();
		createOskoloks();
	}
	
	/// <summary>
	/// Plays the break sound before the base shard creation.
	/// </summary>
	override public void createOskoloks() {
		ClassSound.InitByAudioClipAndPlay(soundBreak, 0.3f, true);
		base.createOskoloks();
	}
	
	/// <summary>
	/// Charred shards get far smaller values here too: 0.01 to 0.02 against 0.2 to 0.5.
	/// </summary>
	public override Vector2 getRotationForOskoloks() {
		if(isBlack) {
			return new Vector2(0.01f, 0.02f);
		}
		return new Vector2(0.2f, 0.5f);
	}
	
	/// <summary>
	/// The fire sound lives on its own object, so it is destroyed explicitly, and the reference is
	/// cleared before base teardown.
	/// </summary>
	public override void destroy() {
		if(soundFire != null) {
			DestroyObject(soundFire.gameObject);
		}
		soundFire = null;
		base.destroy();
	}
	void OnDestroy() {
		arrClassWood.Remove(this);
	}
	
}
