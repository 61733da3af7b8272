/*
 * Relays animation events to the ClassStartFireball in a parent. Playback starts in Start and
 * stops at finger down, which also tells the parent to start moving. End and finger-up events are
 * forwarded, and continueAnim resumes playback.
 */
using UnityEngine;

public class ClassAnimFingerStartFireball : ClassBaseAnimation
{

    public override void Start()
    {
        base.Start();
        playAnimate();
    }
    public void animFingerDown()
    {
        stopAnimate();
        GetComponentInParent<ClassStartFireball>().animFingerStartMove();
    }

    public void continueAnim()
    {
        playAnimate();
    }

    public void animFingerEnded()
    {
        GetComponentInParent<ClassStartFireball>().animFingerEnded();
    }

    public void animFingerUp()
    {
        GetComponentInParent<ClassStartFireball>().animFingerUp();
    }
}
