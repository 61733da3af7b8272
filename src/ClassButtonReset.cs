/*
 * Adds no members to ClassBaseButton, so all of its behavior comes from the base class.
 */
using UnityEngine;

public class ClassButtonReset : ClassBaseButton {
}
