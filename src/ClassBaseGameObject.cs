/*
 * Base behaviour for the game's sprite objects. Start finds a SpriteRenderer on the object or on a
 * child named "New Sprite" or "sprite", applies isVisible, and caches the world position of the
 * screen corner. Each frame, Update destroys the object once isLive is false; otherwise it
 * advances an optional SmoothDamp move begun by startMoveTo. Coroutines fade alpha or darken
 * colour, and they handle child ClassBaseGameObject components first. A static helper pauses or
 * resumes play by setting Time.timeScale and broadcasting setPauseResumeGame to every GameObject,
 * and OnDestroy routes into a destroy method that runs once.
 */
using UnityEngine;
using System.Collections;

public class ClassBaseGameObject :ClassBaseObject {
	[HideInInspector]
	public Renderer render;

	public bool isRemoveFirstOutOfScreen=true;

	public bool isVisible=true;

	[HideInInspector]
	public bool isMove;

	public bool isPause=false;

	private Vector3 targetMove;

	private float timeMove;

	private Vector3 startSpeed;

	protected Vector3 worldScreenSize;

	[HideInInspector]
	public bool isLive=true;

	protected bool isDestroyWas=false;

	public bool isInWaterNow=false;

	private bool isOnDestroyHappened = false;

	// Use this for initialization
	public override void  Start () {
		base.Start();

		// render stays null when neither this object nor either named child has a SpriteRenderer.
		// The fade and darken coroutines read render.material directly, so only call them on
		// objects that have one.
		render=GetComponent<SpriteRenderer>();

        if (render == null)
        {
            Transform child = transform.Find("New Sprite");

            if (child == null)
            {
                child = transform.Find("sprite");
            }
            
            if (child != null)
            {
                render = child.GetComponent<SpriteRenderer>();
            }
        }
        
		if(render!=null)
			render.enabled=isVisible;

		// World position of the screen's top-right pixel. It is computed once here, so later
		// camera moves or resolution changes are not reflected.
		worldScreenSize=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));

		if(isRemoveFirstOutOfScreen)
			removeFirstIfOutOfScreen();
	}

	void  Awake (){
	}

	public virtual  void  testOutScreen (){
		// The bounds form a box from minus to plus outScreenX and outScreenY around the world
		// origin. Leaving it on any side calls actionIfOutOfScreen, which by default clears isLive
		// so the next Update destroys the object.
		if(transform.position.x>ClassLevelController.LevelController.outScreenX||
			transform.position.x<-ClassLevelController.LevelController.outScreenX||
			transform.position.y>ClassLevelController.LevelController.outScreenY||
			transform.position.y<-ClassLevelController.LevelController.outScreenY)
		{
			actionIfOutOfScreen();
		}
	}

	public virtual  void  actionIfOutOfScreen (){
		isLive=false;
	}

	public static void  SetPauseResumeGameToAll ( bool  isPause){
		// Only 0 or 1 is used, so resuming restores normal speed. If timeScale already matches, no
		// message is broadcast.
		int timeScale=(isPause)?0:1;

		if(Time.timeScale!=timeScale)
		{
			Time.timeScale=timeScale;

			Object[] objects = FindObjectsOfType( typeof(GameObject) );
			foreach (GameObject objectGame in objects)
			{
				// DontRequireReceiver lets the message skip objects that have no
				// setPauseResumeGame method.
				objectGame.SendMessage ("setPauseResumeGame", isPause, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual  void  setPauseResumeGame ( bool  isSetPause){
		isPause=isSetPause;
	}

	public virtual  void  removeIfIsLiveFalse (){
		DestroyObject(this.gameObject);
	}
	
	public virtual  void  removeFirstIfOutOfScreen (){
	}
	
	public  void  startAlphaFrom0To ( float endAlpha= 0.5f,  float step= 0.03f){
		StartCoroutine(setAlphaFrom0To(endAlpha,step));
	}
	
	public  IEnumerator  setAlphaFrom0To ( float endAlpha,  float step){
		// With the defaults 0.5 and 0.03, alpha goes 0, 0.03, and on up to about 0.48, one step
		// every 0.03 s. It can stop short of endAlpha by less than one step, and then the end hook
		// runs.
		for(float i = 0.0f; i <= endAlpha; i += step)
		{ 
			Color c= render.material.color; 
			c.a = i; 
			render.material.color= c; 
			// WaitForSeconds uses scaled time, so the fade halts while timeScale is 0.
			yield return new WaitForSeconds(0.03f);
		}
		
		endActionAlphaFrom0To();
	}

	public virtual  void  endActionAlphaFrom0To (){
	}


	public void receiveEvent(string nameObject,string nameEvent)
	{
	}
	
	public  void  startAlphaTo0 (bool isDestory=true, float step=0.03f){
		// Children start the same fade first, so the whole hierarchy fades together. Each child
		// destroys its own GameObject when isDestory is set.
		foreach(Transform obj in transform)
		{
			ClassBaseGameObject classObj=obj.gameObject.GetComponent<ClassBaseGameObject>();
			
			if(classObj!=null)
			{
				classObj.startAlphaTo0(isDestory,step);
			}
		}


		StartCoroutine(setAlpha0(isDestory,step));
	}
	
	
	public  IEnumerator  setAlpha0 ( bool  isDestory=true,  float  step=0.03f){
		// With step 0.03, alpha runs 1.0, 0.97 and so on down to about 0.01; the loop ends before
		// reaching 0. The end hook and the optional Destroy follow.
		for(float i = 1.0f; i >= 0.0f; i -= step)
		{
			Color c= render.material.color; 
			c.a = i; 
			render.material.color= c; 
			yield return new WaitForSeconds(0.03f);
		}

		endActionAlpha0();
		if(isDestory)
		{
			Destroy(this.gameObject);}
	}
	
	public virtual  void  endActionAlpha0 (){
		StopCoroutine(setAlpha0(true,0.03f));
	}

	public void startToBlack(float toEnd=0,float step = 0.01f)
	{
		foreach(Transform obj in transform)
		{
			ClassBaseGameObject classObj=obj.gameObject.GetComponent<ClassBaseGameObject>();
			if(classObj!=null)
			{
				classObj.startToBlack(toEnd, step);
			}
		}
		StartCoroutine(setBlack(toEnd, step));
	}

	public IEnumerator setBlack(float toEnd, float step)
	{
		for(float i = 1.0f; i >= toEnd; i -= step)
		{
			Color c= render.material.color; 
			c.b=c.g=c.r = i;
			render.material.color= c; 
			yield return new WaitForSeconds(0.03f);
		}
		// After the loop the channels can sit up to one step above toEnd, so they are set to toEnd
		// exactly.
		Color c2= render.material.color; 
		c2.b=c2.g=c2.r =toEnd;
		render.material.color= c2;

		endActionBlack();
	}

	public virtual  void  endActionBlack (){
		StopCoroutine(setAlpha0(true,0.03f));
	}

	public virtual  void  startMoveTo( Vector3 target ,  float timeMove ,  Vector3 startSpeed ){
		this.targetMove=target;
		this.timeMove=timeMove;
		this.startSpeed=startSpeed;

		isMove=true;
		// When the object already stands on the target, the move ends at once, so moveHasStoped
		// still runs.
		if(target==transform.position)
			moveHasStoped();
	}

	public virtual  void  Update (){
		// Any code that clears isLive gets the object destroyed here on the next frame, and
		// nothing else in Update runs.
		if(!isLive)
		{
			removeIfIsLiveFalse();
			return;
		}
	
		if(isMove)
		{
			// SmoothDamp rewrites startSpeed through ref. Once its magnitude is 0.1 or less, the
			// object snaps to the target and the move ends; a starting speed of 0.1 or less snaps
			// on the first frame.
			if(startSpeed.magnitude>0.1f)
			{
				transform.position=Vector3.SmoothDamp(transform.position ,targetMove ,  ref startSpeed,timeMove);
			}
			else
			{
				transform.position=targetMove;

				moveHasStoped();
			}
		}
	}

	public virtual  void  moveHasStoped (){
		isMove=false;
	}

	public virtual  void  inWaterEnter (){
		isInWaterNow=true;
	}
	
	public virtual  void  inWaterExit (){
		isInWaterNow=false;
	}

	public virtual void destroy()
	{
		// isDestroyWas makes the body run once, so overrides that unregister the object do that
		// work only once.
		if (isDestroyWas)
		{
			return;
		}
		isDestroyWas = true;

		// OnDestroy sets this flag before calling destroy. A call that comes any other way prints
		// a diagnostic first.
		if (!isOnDestroyHappened)
		{
			print("!!!!!!!!!!!!!!!!!!!!!!!! ОШИБКА ClassBaseGameObject destroy " + this + "   - сработал destroy без OnDestroy !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		}
	}

	private void OnDestroy()
	{
		isOnDestroyHappened = true;
		destroy();
	}

}
