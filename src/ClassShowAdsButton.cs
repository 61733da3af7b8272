/*
 * Reward-ad button that is interactable only while a rewarded ad is loaded, with its animation
 * frozen while disabled. Outside kids mode it polls the ad state from Update; a click sends
 * statistics and shows the video ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClassShowAdsButton : ClassBaseButton
{
    private bool isAminExists;
    private Animator animator;
    private int timer;
    public override void Start()
    {
        base.Start();
        animator = GetComponent<Animator>();
        isAminExists = animator != null;
        if (isAminExists)
        {
            animator.speed = 0;
        }
        // In kids mode the button is left as it is and never polled.
        if (!ClassFlags.IsKids)
        {
            but.interactable = false;
            testAdvertisement();
        }
    }

    private void Update()
    {
        if (!ClassFlags.IsKids)
        {
            // The counter reaches 151 before a check, so polling happens about every 151 frames.
            if (++timer>150)
            {
                testAdvertisement();
                timer = 0;
            }
        }
    }

    private void testAdvertisement()
    {
        // Only a change in the loaded state updates the button and the animator speed.
        if (but.interactable != ClassAdMobeReward.Instance.isAdsLoaded)
        {
            but.interactable = ClassAdMobeReward.Instance.isAdsLoaded;
            if (isAminExists)
            {
                if (but.interactable)
                {
                    animator.speed = 1;
                }
                else
                {
                    animator.speed = 0;
                }
            }
        }

    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        ClassLinks.SendStatistic(ClassLinks.CLICK_ADS, fromWhere);
        ClassAdMobeReward.Instance.ShowVideoAd(false);
    }
}
