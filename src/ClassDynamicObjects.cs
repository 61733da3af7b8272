/*
 * Movable physics objects join a shared static list in Start and leave it in destroy. Static
 * helpers put them to sleep, wake them when a disaster starts, switch wind for all of them, or
 * make Static those not marked as real dynamic bodies. Each physics step, a body that is neither
 * kinematic nor static gets wind force while wind is on, has tiny speeds zeroed, updates the
 * shared MaxSpeed record and tests the screen bounds.
 */
using UnityEngine;
using System.Collections;

public class ClassDynamicObjects : ClassStaticObjects {
	public bool isTestOutScreen=true;

	public bool isOskolokConnected=false;

	private bool isStartVeter=false;

	public float kVeter=1f;

	[HideInInspector]public bool isInWater=false;

	public float dopRVeterInWater=1f;

	public bool isReactOnVeter=true;

	public bool isCalculateMaxSpeed=true;

	public static float MaxSpeed=0;

	public static ArrayList ArrDynamicObjClass=new ArrayList();

	public bool isSleepInFirst=true;


	public bool isWakeUpFromStartDisaster=true;
	public string ignorWakeUpFromDisaster=string.Empty;

	// Use this for initialization
	public override void Start () {
		base.Start ();

		isRealDynamicBody=true;

		ArrDynamicObjClass.Add(this);
	}

	public static void SetAllToSleep()
	{
		foreach(ClassDynamicObjects dynObj in ArrDynamicObjClass)
		{
			if(dynObj!=null&&dynObj.body!=null&&dynObj.isSleepInFirst)
			{
				dynObj.body.Sleep();
			}
		}
	}


	public static void SetAllWakeUp(){
		ArrayList arrNameStartedDisaster=ClassBaseIconDisaster.GetNameStartedDisasters();

		foreach(ClassDynamicObjects dynObj in ArrDynamicObjClass)
		{
			if(dynObj!=null&&dynObj.body!=null)
			{				
					bool isAllowWake=true;

				if(!dynObj.isWakeUpFromStartDisaster)
				{
					isAllowWake=false;
					continue;
				}


				foreach(string nameDisaster in arrNameStartedDisaster)
				{
					// An empty ignorWakeUpFromDisaster matches nothing. Otherwise the body stays
					// asleep whenever the disaster with that name is among those started.
					if(dynObj.ignorWakeUpFromDisaster!=string.Empty&&dynObj.ignorWakeUpFromDisaster==nameDisaster)
					{
						isAllowWake=false;
						break;
					}
				}

				if(isAllowWake)
					dynObj.body.WakeUp();
			}
		}
	}

	public override void FixedUpdate () {
		base.FixedUpdate ();
		if(body&&body.bodyType!=RigidbodyType2D.Kinematic&&body.bodyType!=RigidbodyType2D.Static)
		{
			if(isStartVeter)
			{
				effectFromVeter();
			}
			
			float velocityMag=body.velocity.magnitude;
			
			// Speeds under 0.01 are zeroed so nearly stopped bodies come to rest; a speed of
			// exactly 0 is left alone.
			if(velocityMag!=0&&velocityMag<0.01f)
			{
				body.velocity=new Vector2(0,0);
			}
			
			if(isCalculateMaxSpeed)
			{
				if(velocityMag>MaxSpeed)
				{
					MaxSpeed=velocityMag;
				}
			}
			
			if(isTestOutScreen)
				testOutScreen();
		}

	}

	public virtual void  effectFromVeter (){
		if(isPause)
			return;
		
		float mass=body.mass;
		
		float currentKveter=kVeter;
		if(isInWaterNow){
			currentKveter*=dopRVeterInWater;
		}
		
		
		// The force points along negative x and is scaled by mass, so the acceleration does not
		// depend on mass. In water the factor is multiplied by dopRVeterInWater. For example,
		// kVeter 1, coursVeter 2 and mass 3 give −6.
		body.AddForceAtPosition(new Vector2(-currentKveter*ClassIconController.coursVeter*mass,0),body.position);
	}

	public static void  StartOrStopVeterAll ( bool  isStart){
		foreach(ClassDynamicObjects dynObj in ArrDynamicObjClass)
		{
			dynObj.startOrStopVeter(isStart);
		}
	}

	void  startOrStopVeter ( bool  isStart){
		isStartVeter=isStart;

	}
	
	public static void  SetRealDymanic (){
		foreach(ClassDynamicObjects dynObj in ArrDynamicObjClass)
		{
			// Bodies not flagged as real dynamic bodies are frozen as Static.
			if(dynObj.body&& !dynObj.isRealDynamicBody)
			{
				dynObj.body.bodyType=RigidbodyType2D.Static;
			}
			 
		}
	}

	public override void destroy()
	{
		ArrDynamicObjClass.Remove(this);
		base.destroy();
	}


}
