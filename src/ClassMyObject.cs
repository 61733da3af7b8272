/*
 * Keeps a static registry of every started instance, so all of them can be moved far out of the
 * way before the background is created and put back afterwards. Instances join the registry in
 * Start and leave it in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClassMyObject : ClassBaseObject {
    /// <summary>
    /// Static, so it outlives scene loads; entries leave only through destroy.
    /// </summary>
    public static ArrayList ArrMyObject = new ArrayList();
    private Vector2 startPosBeforCreateBackground;
    private bool isActiveBeforCreateBackground = true;


	public override void Start () {
        base.Start();
        ArrMyObject.Add(this);
    }


    public static void ActionBeforCreateBackground() {

        foreach (ClassMyObject mo in ArrMyObject) {
            mo.actionBeforCreateBackground();
        }

    }

    public virtual void actionBeforCreateBackground() {
        // Active state and position are recorded on every call. Positions are stored as Vector2,
        // so z comes back as 0.
        isActiveBeforCreateBackground = gameObject.activeSelf;
        startPosBeforCreateBackground = transform.localPosition;
        transform.localPosition = new Vector2(0, 9999); //уберем в сторону что бы было подальше от ракеты
    }


    public static void ActionAfterCreateBackground() {

        foreach (ClassMyObject mo in ArrMyObject) {
            mo.actionAfterCreateBackground();
        }



    }

    public virtual void actionAfterCreateBackground() {
        // Objects that were inactive when saved stay at the far position.
        if (isActiveBeforCreateBackground) {
            transform.localPosition = startPosBeforCreateBackground;
        }
    }




    public virtual void destroy() {
        ArrMyObject.Remove(this);
    }

    void OnDestroy() {
        destroy();
    }



}
