/*
 * Fire object that plays its sound from Start and destroys that sound in OnDestroy, calls onFire
 * on any ClassStaticObjects it overlaps on every physics step of contact, and starts fading out
 * when it enters the object named "triggerWater".
 */
using UnityEngine;

public class ClassFire : ClassBaseGameObject
{
	public AudioClip soundFire; 
	private ClassSound soundFirePlay; 

	private bool isStartDestroy = false;

	public ClassFire()
	{

	}

	public override void Start()
	{
		base.Start();

		soundFirePlay = ClassSound.InitByAudioClip(soundFire);
		soundFirePlay.play(0.5f, false, true);
	}

	void OnTriggerStay2D(Collider2D other) 
	{
		inTrigger(other);
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (!isStartDestroy && other.gameObject.name == "triggerWater")
	  	{
			startAlphaTo0(); 
	  	}
	}
	
	void inTrigger(Collider2D other) 
	{
		ClassStaticObjects elementStatic = other.gameObject.GetComponent<ClassStaticObjects>();

		if (elementStatic != null)
		{
			elementStatic.onFire(this);
		}
	}

	void OnDestroy()
	{
		Destroy(soundFirePlay);
		soundFirePlay = null;
	}
}
