/*
 * Keeps an egg's Rigidbody2D kinematic while this trigger touches ground. Once ground has been
 * missing for four fixed steps in a row, the egg is handed back to physics and this tracker
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClassHomutEggToGround : MonoBehaviour {

    public GameObject gameObjEgg;
    private int timeLive;
    /// <summary>
    /// Starts true, so the first fixed step counts as grounded.
    /// </summary>
    private bool isGroundHere = true;

    void Start () {
        if (gameObjEgg != null) {
            gameObjEgg.GetComponent<Rigidbody2D>().isKinematic = true;
        } else {
            Destroy(this.gameObject);
        }
	}

    void FixedUpdate () {
        if (gameObjEgg == null)  {
            Destroy(this.gameObject);
        } else {
            if (!isGroundHere) {
                // The counter is incremented before the test: counts 1 to 3 pass, and the fourth
                // step without ground releases the egg.
                if ((++timeLive > 3)) {
                    gameObjEgg.GetComponent<Rigidbody2D>().isKinematic = false;
                    Destroy(this.gameObject); //убиваем отслеживатель защитника Гомута
                }
            } else {
                timeLive = 0;
            }
            // Cleared on every fixed step; OnTriggerStay2D sets it again while ground overlaps, so
            // a break in contact shows up in the next FixedUpdate.
            isGroundHere = false;
        }
    }



    void OnTriggerStay2D(Collider2D other) {
        ClassGround itGround = other.gameObject.GetComponent<ClassGround>();
        if (itGround != null) {
            isGroundHere = true;
        }
    }


}
