using UnityEngine;

/// <summary>
/// Adds nothing to the base story part; it uses the base Start and tween.
/// </summary>
public class ClassPartStory1 : ClassBasePartStory {
    // Use this for initialization
    public override void Start () {
        base.Start ();
    }
}
