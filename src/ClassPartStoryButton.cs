/*
 * Story button that drops in from above with a bounce and then keeps punching; IsButtonStartMove
 * becomes true once its tween starts.
 */
using UnityEngine;

public class ClassPartStoryButton : ClassBasePartStory {
    public static bool IsButtonStartMove = false;
    private float selfHeight;
    public override void Start()
    {
        base.Start();
        IsButtonStartMove = false;
        easeType = iTween.EaseType.easeOutBounce;
        // A saved IsStoryWas value of 1 sets pauseStart to 1.
        if (PlayerPrefs.GetInt(ClassIconLevel.IsStoryWas) == 1)
        {
            pauseStart = 1;
        }
    }

    public override void startTween()
    {
        base.startTween();
        IsButtonStartMove = true;
    }

    /// <summary>
    /// Finishing creation starts the move instead of running the base finish.
    /// </summary>
    public override void createFinish()
    {
        startTween();
    }

    public override Vector3 getPointOutOfScreen()
    {
        selfHeight = GetComponent<RectTransform>().rect.size.y/100;
        float pY = worldScreenSize.y + selfHeight * 1.2f;
        return new Vector3(transform.position.x, pY, transform.position.z);
    }

    public override void stopedInHome()
    {
        base.stopedInHome();
        // Its completion calls stopedInHome again, so a punch repeats after each 4 s delay.
        iTween.PunchPosition(gameObject, iTween.Hash("y", 1, "time", 1.5f, "oncomplete", "stopedInHome", "delay", 4));
    }

}
