using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All behaviour comes from the base animation class.
/// </summary>
public class ClassEggcellent : ClassBaseAnimation {
} // end class
