/*
 * An oil shard that adds nothing beyond the base shard setup.
 */
using UnityEngine;

public class ClassOskolokMaslo : ClassOskolok {
    public override void Start() {
        base.Start();
    }
}
