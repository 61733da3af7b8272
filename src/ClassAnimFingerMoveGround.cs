/*
 * Relays animation events to the ClassFingerMoveGround in a parent. Playback starts in Start and
 * stops at the finger-down event, which also tells the parent to start moving. End and finger-up
 * events are forwarded, and continueAnim restarts playback.
 */
using UnityEngine;

public class ClassAnimFingerMoveGround : ClassBaseAnimation
{
    public override void Start()
    {
        base.Start();
        playAnimate();
    }
    public void fingerDown()
    {
        stopAnimate();
        GetComponentInParent<ClassFingerMoveGround>().startMove();
    }

    public void continueAnim()
    {
        playAnimate();
    }

    public void animHasEnded()
    {
        GetComponentInParent<ClassFingerMoveGround>().animFingerEnded();
    }

    public void animFingerUp()
    {
        GetComponentInParent<ClassFingerMoveGround>().animFingerHasUp();
    }
}
