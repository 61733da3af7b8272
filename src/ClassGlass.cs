/*
 * Glass that breaks on collisions using thresholds from baseImpactToCrack and baseImpactToDestroy,
 * scales impact by the tag of what it hits, and plays crack and break sounds. A rock breaks it
 * outright when isDestroyFromRock is set, and "bee" contacts do no damage. A "grad" hit cracks it
 * first and breaks it on the next such hit.
 */
using UnityEngine;

public class ClassGlass : ClassDestroyObjects {
	public bool isDestroyFromRock =false;

	private static int NumSound=0;

	public AudioClip[] arrTresk;
	public AudioClip[] arrBreak;

	[HideInInspector]
	public AudioSource audioSource;

	public float breakEgg=1f;

	public float breakStone=5f;

	public float breakShip=10f;

	public float breakGround=1f;
	public float baseImpactToDestroy=15f;

	public float baseImpactToCrack=10f;


	// Use this for initialization
	public override void Start () {
		base.Start ();

		audioSource=this.gameObject.AddComponent<AudioSource>();
		
		createOwnPhysicParam(baseImpactToCrack,baseImpactToDestroy);

	}

	public override void  onFireBlow (ClassBlowFire classObjfireBlow){
		base.onFireBlow(classObjfireBlow);
		
		setCrackFromCollision(null,0);
	}

	public override void  detectDamage ( Collision2D  collision,  bool  isRepeateFromOtherObject= false){
		// createOskoloks sets isDestroyStart, so the damage check that follows does nothing.
		if(isDestroyFromRock&&collision.gameObject.tag=="rock")
		{
			createOskoloks();
		}
		
		if(collision.gameObject.tag!="bee")
		{
			base.detectDamage(collision,isRepeateFromOtherObject);
		}
	}

	public override void  setDamageFromCollision (Collision2D collision, float force){
		if(collision.gameObject.tag=="grad"){
			if(!isCrakStart)
				setCrackFromCollision(null,0);
			else
				createOskoloks();
		}
		else
		{
			
			base.setDamageFromCollision(collision,force);
		}
	}

	public override void  setCrackFromCollision (Collision2D collision, float force){
		if(!isCrakStart)
		{
			// Integer Random.Range excludes its upper bound, so it returns 1 to 9, and >5 picks
			// the second clip four times in nine. arrTresk needs at least three clips.
			if(Random.Range(1,10)>5)
                ClassSound.InitByAudioClipAndPlay(arrTresk[1],1, true,false);
			else
                ClassSound.InitByAudioClipAndPlay(arrTresk[0],1, true, false);
			
			if(Random.Range(1,10)>5)
                ClassSound.InitByAudioClipAndPlay(arrTresk[2],1, true, false);
		}
		
		base.setCrackFromCollision(collision,force);
	}


	public override void  createOskoloks (){
		// Break sounds cycle through indices 0 to 4 and are shared by all glass objects, so
		// arrBreak needs at least five clips.
		++NumSound;

		if(NumSound>5)
			NumSound=1;

         ClassSound.InitByAudioClipAndPlay(arrBreak[NumSound-1],1, true, false);

		base.createOskoloks();
	}

	public override float  getForceCollideObject ( Collision2D  collision){
		float forceImpuls=base.getForceCollideObject(collision);

		if(collision.gameObject.tag=="ship")
		{
			// Multipliers apply per tag. For example, a ship hit at relative speed 1 gives 10 × 10
			// = 100.
			forceImpuls*=breakShip;
		}
		if(collision.gameObject.tag=="egg")
		{
			forceImpuls*=breakEgg;
		}
		if(collision.gameObject.tag=="stone")
		{
			forceImpuls*=breakStone;
		}
		if(collision.gameObject.tag=="ground")
		{
			forceImpuls*=breakGround;
		}
		
		return forceImpuls;
	}
	
	
}
