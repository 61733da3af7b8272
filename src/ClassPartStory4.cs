/*
 * Story part that stays in place, shrinking from ten times its size to normal while fading in from
 * transparent. Awake sets the start scale, Start hides it with alpha 0, and startTween runs an
 * iTween scale to 1, whose completion calls stopedInHome, next to a coroutine that raises alpha.
 * createFinish jumps straight to the end state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassPartStory4 : ClassBasePartStory {
    private CanvasRenderer cr;
    private Coroutine alphaRoutine;
    public override void Start()
    {
        base.Start();
        easeType = iTween.EaseType.easeInCubic;
        cr = GetComponent<CanvasRenderer>();
        cr.SetAlpha(0);
    }
    public override void Awake() {
		startScale=new Vector3 (10,10,1);
	}

	public override Vector3 getPointOutOfScreen() {
		// Returning the current position means the part never moves; only scale and alpha change.
		return new Vector3 (transform.position.x,transform.position.y,transform.position.z);
	}

	public override void startTween() {
        if (ClassStory.IsFinish)
        {
            return;
        }
		Hashtable ht = new Hashtable ();
		ht.Add("x",1);
		ht.Add("y",1);
		ht.Add("time",timeGo);
		ht.Add("looptype",iTween.LoopType.none);
		ht.Add("ignoretimescale",true);
		ht.Add("easetype",easeType);
		ht.Add("oncomplete","stopedInHome");
		iTween.ScaleTo(gameObject,ht);
        alphaRoutine = StartCoroutine(setAlphaFrom0To1());
    }

	public override void createFinish() {
		print ("ClassPartStory4 createFinish");
		base.createFinish ();
        // The coroutine is stopped first so it cannot lower the alpha again after it is set to 1.
        if (alphaRoutine != null)
        {
            StopCoroutine(alphaRoutine);
            alphaRoutine = null;
        }
        transform.localScale = new Vector3(1, 1, 1);
        cr.SetAlpha(1);
        
    }

    private IEnumerator setAlphaFrom0To1()
    {
        // Steps of 0.007 give about 143 steps, each waiting at least 0.01 s.
        for (float f = 0; f <= 1; f += 0.007f)
        {
            cr.SetAlpha(f);
            yield return new WaitForSeconds(0.01f);
        }
    }
}
