/*
 * Stone that nothing can destroy. Optionally, after a collision it gets a small random impulse, at
 * most one every six physics steps.
 */
using UnityEngine;

public class ClassStone : ClassDestroyObjects {
	public float impIfContact=0.03f;

	public bool isUseImpIfContact;

	bool isColliderEnter;
	// Use this for initialization
	public override void Start () {
		base.Start ();
		
		isAllowDestroyFromCollision=false;
		isAllowDestroyFromBlow=false;
		isAllowDestroyFromFire=false;
	}

	int pauseImp;

	public override void OnCollisionEnter2D (Collision2D collision)
	{
		base.OnCollisionEnter2D (collision);
		isColliderEnter = true;
	}

	public override void FixedUpdate ()
	{
		base.FixedUpdate ();

		if(isUseImpIfContact)
		{
			if(isColliderEnter)
			{
				// pauseImp only advances while a contact is pending. After a hit, the impulse
				// comes on the sixth step, with each axis random within ±impIfContact.
				if(++pauseImp>5)
				{
					pauseImp=0;

					body.AddForce(new Vector2(Random.Range(-impIfContact,impIfContact),Random.Range(-impIfContact,impIfContact)),ForceMode2D.Impulse);

					isColliderEnter=false;

				}
			}
		}
	}
}
