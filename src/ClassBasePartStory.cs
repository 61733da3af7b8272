/*
 * Story pieces start invisible and jump to a point just left of the screen on their first Update.
 * After pauseStart seconds they slide back to the position recorded in Start with iTween. Live
 * pieces are kept in the static Arr so CreateFinish can snap each one home at once, and destroy
 * removes a piece from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClassBasePartStory : ClassBaseGameObject
{
    /// <summary>
    /// Static list shared by every instance; entries are added in Start and removed only in
    /// destroy.
    /// </summary>
    public static ArrayList Arr = new ArrayList();

    protected Vector3 homePos;
    protected Vector3 startScale;
    bool isWaitABitWas = false;

    public float pauseStart;
    bool isTweenStart = false;

    [HideInInspector]
    public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;
    public float timeGo = 1.4f;
    
    public override void Start()
    {
        base.Start();
        homePos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        Arr.Add(this); 
    }

    /// <summary>
    /// Awake runs before Start, so the real scale is saved and the piece is hidden at zero scale
    /// before homePos is recorded.
    /// </summary>
    public virtual void Awake()
    {
        startScale = transform.localScale;
        transform.localScale = new Vector3(0, 0, 0);
    }

    public virtual Vector3 getPointOutOfScreen()
    {

        // The rect width is divided by 100, and the piece sits 1.2 widths past the left edge. For
        // example, width 200 gives 2, so x is -worldScreenSize.x minus 2.4.
        float widthObj = GetComponent<RectTransform>().rect.size.x / 100;
        float leftPosObj = -worldScreenSize.x - widthObj * 1.2f;
        return new Vector3(leftPosObj, transform.position.y, transform.position.z);
    }

    public virtual void waitABit()
    {
        transform.localScale = startScale;
        transform.position = getPointOutOfScreen();
        // Invoke calls waitStart by name after pauseStart seconds. If ClassStory.IsFinish is set
        // by then, no tween starts.
        Invoke("waitStart",pauseStart);
    }

    void waitStart()
    {
        if(!ClassStory.IsFinish)
            startTween();
    }

    public virtual void startTween()
    {
        // isTweenStart keeps a second call from stacking another MoveTo on the same piece.
        if (isTweenStart)
            return;
        Hashtable parTween = new Hashtable();
        parTween.Add("position", homePos);
        parTween.Add("time", timeGo);
        parTween.Add("looptype", iTween.LoopType.none);
        // ignoretimescale lets the slide run even while Time.timeScale is zero.
        parTween.Add("ignoretimescale", true);
        parTween.Add("easetype", easeType);
        // iTween calls stopedInHome by name on this object when the move completes; subclasses
        // override it.
        parTween.Add("oncomplete", "stopedInHome");
        iTween.MoveTo(gameObject, parTween);
        isTweenStart = true;
    }

    /// <summary>
    /// Left empty so the base out-of-screen handling does not run for story pieces.
    /// </summary>
    public override void removeFirstIfOutOfScreen()
    {
        
    }

    public override void Update()
    {
        base.Update();
        // Runs once, on the first Update after Start has recorded homePos.
        if(!isWaitABitWas)
        {
            waitABit();
            isWaitABitWas = true;
        }
    }

    public static void CreateFinish()
    {
        foreach (ClassBasePartStory k in Arr)
        {
            k.createFinish();
        }
    }

    public virtual void createFinish()
    {
        print("ClassBasePartStory createFinish");
        transform.position = homePos;
    }

    public virtual void stopedInHome()
    {
        
    }

    public override void destroy()
    {
        Arr.Remove(this);
        base.destroy();
    }
}
