/*
 * At start, plays magic1 at full volume and magic2 at half, each removed once finished.
 */
using UnityEngine;

public class ClassSaluteOpenIcon : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ClassSound.InitAndPlay ("magic1",1,true);
		ClassSound.InitAndPlay ("magic2",.5f,true);
	}

	void Update () {
	}
}
