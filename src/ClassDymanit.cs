/*
 * Dynamite. A hit or fire lights a fuse instead of breaking it at once, showing a countdown and
 * playing a fuse sound. When the countdown runs out, or immediately on a fire blast, it explodes
 * through startBlowAndDesroy with its own force.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassDymanit : ClassDestroyObjects {
	public Text textTimer;

	private int timeBeforBlow=0;

	private int timerText;

	public AudioClip soundFitil;
	
	private ClassSound soundFitilPlay;

	public float kForce=1f;

	private int step=3;

	private int timer=0;
	public int sizeStep=20;

	public bool isDynamicBodyForJoint=true;

	public GameObject ignorObject;
	// Use this for initialization
	public override void Start () {
		base.Start ();
		
		soundFitilPlay=ClassSound.InitByAudioClip(soundFitil,this.gameObject);
		
		
		isRealDynamicBody=isDynamicBodyForJoint;
		
		
		// A crack threshold of 99999 keeps it from cracking. The destroy threshold of 0.01 makes
		// almost any contact reach setDamageFromCollision, which here lights the fuse.
		createOwnPhysicParam(99999f,0.01f);
		
		timeInFire2=40;
		
		isAllowImpFromBlow=false;

		
		
		textTimer.enabled=false;

	}

	private bool isStartBlow=false;

	public override void FixedUpdate () {
		base.FixedUpdate ();

		// With step 3 and sizeStep 20, the text shows 3, 2, 1 and 0, changing every 20 physics
		// steps, and the blast comes 80 steps after lighting.
		if(isDestroyStart&&!isStartBlow)
		{
			if(++timer==sizeStep)
			{
				
				timer=0;
				
				if(--step==-1)
				{
					textTimer.enabled=false;
					isStartBlow=true;

					soundFitilPlay.setStop();


					startBlowAndDesroy(kForce);
				}
				
				textTimer.text=step.ToString();
				
			}
		}
	}

	/// <summary>
	/// Fire lights the fuse, as a hit does, instead of exploding at once.
	/// </summary>
	public override void startDestroyFromFire (){
		if(isAllowDestroyFromFire)
			startTimer ();
	}

	public override void  onFireBlow (ClassBlowFire classObjfireBlow){
		base.onFireBlow(classObjfireBlow);
		
		// isStartBlow keeps the blast from happening twice when both a fire blast and the
		// countdown reach it.
		if(!isStartBlow)
		{
			isStartBlow=true;
			startBlowAndDesroy(kForce);
		}
	}


	public override Vector2 getImpForOskoloks()
	{
		return new Vector2(1.5f,1.8f);
	}
	
	public override Vector2 getRotationForOskoloks()
	{
		return new Vector2(0.1f,0.3f);
	}
	
	public override void  setDamageFromCollision (Collision2D collision, float force){
		if(ignorObject==collision.gameObject)
			return;

		startTimer ();
	}

    public void startTimer()
    {
        if (!isDestroyStart)
        {
            soundFitilPlay.play(0.4f, false, true);

            isDestroyStart = true;

            textTimer.enabled = true;
            textTimer.text = step.ToString();
        }
    }

	public override void destroy ()
	{
		base.destroy ();
	}
}
