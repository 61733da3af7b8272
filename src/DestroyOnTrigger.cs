/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

public class DestroyOnTrigger : MonoBehaviour
{
        void OnTriggerEnter2D(Collider2D other)
        {
        	GameObject.Destroy(other.gameObject);
        }
}
