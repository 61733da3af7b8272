/*
 * Scrolls the object left by 0.005 units every frame and jumps it back to its starting x once it
 * reaches -9.33, so it loops.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassOblMenu : MonoBehaviour {
    float startPosX;

    Transform trans;

    // Use this for initialization
    void Start () {
        trans = GetComponent<Transform>();
        startPosX = trans.position.x;
    }
	
	// Update is called once per frame
	void Update () {
        // The step is per frame, so the scroll speed depends on the frame rate.
        transform.position = new Vector3(trans.position.x - 0.005f, trans.position.y, trans.position.z);
        if (trans.position.x <= -9.33f) {
            trans.position = new Vector3(startPosX, trans.position.y, trans.position.z);
        }
    }
}
