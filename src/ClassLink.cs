/*
 * A dynamic object that turns off its own max-speed tracking after the base setup.
 */
using UnityEngine;

public class ClassLink : ClassDynamicObjects {
    override public void Start(){
        base.Start();
        isCalculateMaxSpeed = false;
    }
}
