/*
 * A component with empty Start and Update; it adds no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClassIconRegular : MonoBehaviour {

    void Start () {
		
	}
	
	
	void Update () {
		
	}
}
