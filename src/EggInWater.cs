/*
 * Logs a fixed debug message every frame; Start does nothing.
 */
using UnityEngine;

public class EggInWater : MonoBehaviour {
	void Start () {
	}

	void Update () {
		Debug.Log("EggInWater Update UpY=");
	}
}
