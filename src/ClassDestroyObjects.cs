/*
 * Breakable-object logic. Collisions, fire and blasts lead into one destruction path: it either
 * spawns a blow prefab or calls createOskoloks, which spawns fragments, tears down a linked object
 * and clears isLive so the base Update destroys this one. Collision damage is ignored for the
 * first 20 physics steps. After that, ten times the squared relative speed is compared with
 * impactToDestroy and impactToCrack. A crack swaps the sprite, halves the destroy threshold and
 * blocks damage for one second. Once isDestroyStart is set, every damage path returns early.
 */
using UnityEngine;
using System.Collections;

public class ClassDestroyObjects : ClassDynamicObjects {
	public string destoryFromTagObject="?";

	public GameObject oskolki;

	public Sprite picCrak;

	public GameObject blow;

	public GameObject destroyWithObject;

	public GameObject destroyFromObject;

	public bool isDestroyWithObjectWithOskolok=false;

	/// <summary>
	/// Counts FixedUpdate steps until damage detection is enabled, so contacts in the first 20
	/// physics steps after Start do no damage.
	/// </summary>
	private int timeInLive=0;

	[HideInInspector]
	public bool isDestroyStart=false;

	[HideInInspector]
	public bool isCrakStart=false;

	public float kRadiusBlow=1f;

	public bool isAllowDestroyFromFire=true;

	public bool isAllowDestroyFromBlow=true;

	[HideInInspector]
	public bool isAllowDestroyFromCollision=true;

	public bool isFireing=false;

	public int timeStayInFireWoodTrigger=0;

	public bool isStayInFireWoodTrigger=false;

	private bool isAlowFirstDetectDamage=false;

	private bool isActionAnalizeImpuls=false;

	public int timeDestroyFromFire=90;

	private bool isWaitAfterCrack=false;

	// Use this for initialization
	public override void Start () {
	
		base.Start();
	}

	/// <summary>
	/// Stores the crack and destroy thresholds in that parameter order. If ownFriction or
	/// ownBounciness is positive, the collider gets its own copy of its physics material, so other
	/// colliders sharing the original are unaffected.
	/// </summary>
	public virtual void createOwnPhysicParam(float baseCrack,float baseImpact)
	{
		impactToDestroy=baseImpact;
		impactToCrack=baseCrack;

		if(ownFriction>0||ownBounciness>0)
		{
			Collider2D collider2D=GetComponent<BoxCollider2D>();
			
			if(collider2D==null)
				collider2D=GetComponent<CircleCollider2D>();
			
			if(collider2D!=null)
			{
				// Without an existing shared material nothing changes, even when own values are
				// set.
				if(collider2D.sharedMaterial!=null)
				{
					PhysicsMaterial2D mat2 = Instantiate(collider2D.sharedMaterial);
					
					if(ownFriction>0)
						mat2.friction = ownFriction;
					if(ownBounciness>0)
						mat2.bounciness = ownBounciness;
					
					collider2D.sharedMaterial=mat2;
				}
			}
		}
	}
	
	public override void FixedUpdate () {
		base.FixedUpdate ();

		if(!isAlowFirstDetectDamage)
		{
			// Pre-increment: the flag turns on during the 20th FixedUpdate.
			if(++timeInLive==20)
			{
				isAlowFirstDetectDamage=true;
			}
		}

		if(!isDestroyStart)
		{
			// The flag is cleared after each check, so the counter only grows in steps where it
			// was set again since. With timeDestroyFromFire 90, destruction starts on the 91st
			// counted step.
			if(isStayInFireWoodTrigger)
			{
				if(!isFireing)
				{
					
					if(++timeStayInFireWoodTrigger>timeDestroyFromFire)
					{
						startDestroyFromFire();
					}
				}
				
				isStayInFireWoodTrigger=false;
			}
		}
		

	}

	public override void onFire(ClassFire classObjfire)
	{
		if(isDestroyStart)
			return;

		base.onFire(classObjfire);

		// base.onFire lowers timeInFire2 by one per unpaused call, so destruction starts when the
		// count reaches exactly 0. With the default 100, that is the 100th call.
		if(timeInFire2==0)
		{
			startDestroyFromFire();
		}
	}

	public override void onBlow(Vector3 posBlow,float kForce=1f)
	{
		if(isDestroyStart)
			return;
		base.onBlow(posBlow,kForce);


		// base.onBlow has already applied the push impulse; destruction then starts only if blasts
		// are allowed.
		startDestroyFromBlow();
	}
	
	public virtual  void  startDestroyFromFire (){
		if(!isAllowDestroyFromFire)
			return;

		isFireing=true;
		
		startBlowAndDesroy();
	}

	public virtual  void  startDestroyFromBlow (){
		if(!isAllowDestroyFromBlow)
			return;

		startBlowAndDesroy();
	}


	/// <summary>
	/// isDestroyStart is set first, so later hits are ignored. With a blow prefab, no fragments are
	/// made here; the prefab receives this object as parentObj along with the force and radius
	/// factors.
	/// </summary>
	public virtual  void  startBlowAndDesroy (float kForce= 1f){
		isDestroyStart=true;
		
		if(blow!=null)
		{
			GameObject blowItem=Instantiate(blow,transform.position,Quaternion.identity);
			blowItem.GetComponent<ClassBlow>().parentObj=this.gameObject;
			blowItem.GetComponent<ClassBlow>().kForce=kForce;
			blowItem.GetComponent<ClassBlow>().kRadius=kRadiusBlow;
		}
		else
		{
			createOskoloks();
		}
	}

	public virtual  void  OnMiddleAnimation (){
		createOskoloks ();
	}


	public virtual  void  OnCollisionEnter2D( Collision2D  collision ){
		
		if(isDestroyStart)
			return;
		

		if(!isAllowDestroyFromCollision)
			return;


		if(isAlowFirstDetectDamage)
			detectDamage(collision);
	}

	public virtual  void  OnCollisionStay2D(Collision2D collision ){
		
		if(isDestroyStart)
			return;
		if(!isAllowDestroyFromCollision)
			return;
		

		if(isAlowFirstDetectDamage)
			detectDamage(collision);
	}
	

	public virtual  void  detectDamage ( Collision2D  collision,  bool  isRepeateFromOtherObject= false){
		{
			GameObject collisionObj=collision.gameObject;

			bool isDamageFromTag=false;


			if (!isDestroyStart)
			{
				

				if (destroyFromObject == collisionObj)
				{
					isDamageFromTag = true;
				}

				if (destoryFromTagObject == collisionObj.tag)
				{
					isDamageFromTag = true;
				}

				// impactToDestroy 0 turns collision damage off. The one-second wait after a crack
				// also blocks damage.
				if (impactToDestroy != 0 && !isWaitAfterCrack)
				{
					if (isDamageFromTag)
					{
						// A hit from the named object or the matching tag destroys regardless of
						// speed, passing 9999 as the force.
						setDamageFromCollision(collision, 9999);
					}
					else
					{
						// With the base formula, relative speed 1.5 gives 1.5² × 10 = 22.5. With
						// impactToDestroy 15 that destroys; with impactToDestroy 30 and
						// impactToCrack 10 it only cracks.
						float forceImpuls = getForceCollideObject(collision);

						if (forceImpuls >= impactToDestroy)
						{
							setDamageFromCollision(collision, forceImpuls);
						}
						else if (forceImpuls >= impactToCrack && !isCrakStart)
						{
							setCrackFromCollision(collision, forceImpuls);
						}
					}
				}
			}
		}
	}

	public virtual  void  setCrackFromCollision ( Collision2D  collision,  float  force){
		if(picCrak!=null&&!isCrakStart)
		{
            ((SpriteRenderer)render).sprite =picCrak;
			// After a crack the object breaks at half the former threshold. This happens only
			// once, because isCrakStart is set below even when there is no crack sprite.
			impactToDestroy/=2f;

			isWaitAfterCrack=true;
			Invoke("waitAfterCrack",1);
		}

		isCrakStart=true;
	}

	void waitAfterCrack()
	{
		isWaitAfterCrack = false;
	}
	
	bool isStartDestroyFromCollision = false;
	
	/// <summary>
	/// The guard makes repeated contacts start one destruction only. A positive timeWaitDestroy
	/// cracks the object first and breaks it after that many seconds.
	/// </summary>
	public virtual  void  setDamageFromCollision ( Collision2D  collision,  float  force){
		if (!isStartDestroyFromCollision)
		{
			isStartDestroyFromCollision = true;
			
			if (timeWaitDestroy == 0) {
				createOskoloks ();
			} else {
				setCrackFromCollision (collision, force);
				StartCoroutine(waitDestroyFromCollision());
			}
		}
		
		
		
	}

	IEnumerator waitDestroyFromCollision()
	{
		yield return new WaitForSeconds(timeWaitDestroy);
		createOskoloks ();
	}


	public virtual  void  createOskoloks(){
		// Clearing isLive makes the base Update destroy this object on the next frame.
		isDestroyStart=true;
		
		if (oskolki != null)
		{
			GameObject oskolkiObj = Instantiate(oskolki,transform.position,transform.rotation);
			oskolkiObj.transform.localScale=transform.localScale;

            ClassOskolkiMasloAll oskolkiScript = oskolkiObj.GetComponent<ClassOskolkiMasloAll>();
            if (oskolkiScript != null)
                oskolkiScript.setData(getImpForOskoloks(),getRotationForOskoloks(),((SpriteRenderer)render).material.color, body.velocity);

        }


		if(destroyWithObject!=null)
		{
			// The linked object must carry ClassDestroyObjects. It is hidden or fragmented
			// according to its own isDestroyWithObjectWithOskolok.
			destroyWithObject.GetComponent<ClassDestroyObjects> ().destoyFromOtherObject ();
		}
		
		isLive=false;
	}


	public virtual  void  destoyFromOtherObject (){
		if(isDestroyStart)
			return;
		
		// Without fragment mode, the linked object is only deactivated, not destroyed.
		if (!isDestroyWithObjectWithOskolok) {
			gameObject.SetActive (false);
		} else {
			createOskoloks ();
		}
	}

	public virtual  float  getForceCollideObject ( Collision2D  collision){
		// Only relative speed counts, not mass: squared magnitude times 10.
		return collision.relativeVelocity.sqrMagnitude*10f;
	}

	public virtual Vector2 getImpForOskoloks()
	{
		return new Vector2(1.6f,2.1f);
	}

	public virtual Vector2 getRotationForOskoloks()
	{
		return new Vector2(0.1f,0.3f);
	}
}
