/*
 * Oil that neither cracks nor breaks from collisions, because both thresholds are 99999, and takes
 * no blast impulse. It breaks after 200 fire ticks and, on breaking, spawns fire on top of its
 * collider at its current or its starting position.
 */
using UnityEngine;

public class ClassMaslo : ClassDestroyObjects {
	public GameObject fire;

	public bool isFireStateInStartPos=false;

	private Vector3 startPos;

	// Use this for initialization
	public override void Start () {
		base.Start ();

		createOwnPhysicParam(99999f,99999f);
		
		timeInFire2=200;
		
		isAllowImpFromBlow=false;

		startPos=transform.position;
	}


	public override void  createOskoloks (){
		
		base.createOskoloks();

		GameObject fireObj= Instantiate(fire,transform.position,Quaternion.identity);

		BoxCollider2D ownCollider = GetComponent<BoxCollider2D>();

		float yPrek;

		Vector3 fireV;

		if(!isFireStateInStartPos)
		{
			// Half the collider's local height above the position; this requires a BoxCollider2D.
			yPrek=transform.position.y+ownCollider.size.y/2;
			fireV=new Vector3(transform.position.x,yPrek,0);
		}
		else
		{
			yPrek=startPos.y+ownCollider.size.y/2;
			
			fireV=new Vector3(startPos.x,yPrek,0);
		}


		fireObj.transform.position=fireV;
	}

 

	public override void  startBlowAndDesroy ( float  kForce= 1f){
		// Force 0 is passed whatever kForce was given.
		base.startBlowAndDesroy(0);
	}


	public override void destroy ()
	{
		base.destroy ();
	}
}
