/*
 * Deactivates this button at start on every platform except the iPhone player.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassAppstoreButton : ClassBaseButton
{
    public override void Start()
    {
        base.Start();
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            gameObject.SetActive(false);
        }
    }
}
