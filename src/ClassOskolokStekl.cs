/*
 * A glass shard that launches itself on Start with an impulse of 3.5 to 6 and a torque of 0.2. Its
 * FixedUpdate destroys the parent when the parent has no children, and it does not call the base
 * FixedUpdate.
 */
using UnityEngine;

public class ClassOskolokStekl : ClassOskolok {
    public override void Start() {
        base.Start();

        addImpuls(6, 3.5f, 0.2f);
    }

    public override void FixedUpdate() {
        if (transform.parent != null && transform.parent.childCount == 0) {
            DestroyObject(transform.parent.gameObject);
        }
    }
}
