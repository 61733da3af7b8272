/*
 * Shared physics settings for world objects: thresholds, material overrides, a fire counter and
 * the Rigidbody2D, plus base handlers for fire and blasts.
 */
using UnityEngine;

public class ClassStaticObjects : ClassBaseGameObject {
	public float ownFriction=0.0f;

	public float ownBounciness=0.0f;

	public float impactToDestroy;

	public float impactToCrack;

	[HideInInspector]
	public int waitStartFirstToSleep=0;

	public bool isRealDynamicBody=false;

	[HideInInspector]
	public Rigidbody2D body;

	public float timeWaitDestroy=0.1f;

	public int timeInFire2=100;

	public float koefImpFromBlow=1f;

	public bool isAllowImpFromBlow=true;
	// Use this for initialization
	public override void Start () {
		base.Start ();

		body=GetComponent<Rigidbody2D>();
	}
	
	public virtual void FixedUpdate () {

	}

	public virtual void  onFireBlow (ClassBlowFire classObjfireBlow){
	}

	public virtual void  onFire (ClassFire classObjfire){
		if(isPause)
			return;

		// Counts down once per unpaused call; subclasses act when it reaches zero.
		timeInFire2--;
	}

	public virtual void  onBlow ( Vector3  posBlow,  float kForce = 1f){
		
		
		if(isAllowImpFromBlow&&gameObject!=null&&body!=null)
		{
			Vector2 posThis=transform.position;
			
			// The impulse grows linearly with distance from the blast centre. For example, an
			// object 2 units right of the blast with mass 1 and kForce 1 gets an impulse of 10
			// along x.
			float forceScale=5* body.mass*kForce*koefImpFromBlow;
			
			Vector2 impulse=new Vector2((posThis.x-posBlow.x)*forceScale,(posThis.y-posBlow.y)*forceScale);
			
			body.AddForce(impulse,ForceMode2D.Impulse );
		}
	}
}
