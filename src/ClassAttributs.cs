/*
 * Empty MonoBehaviour with only a public parameterless constructor.
 */
using UnityEngine;

public class ClassAttributs : MonoBehaviour {
    public ClassAttributs() { }
}
