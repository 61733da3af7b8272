/*
 * Records every started fire-ball trace in one shared static list, so that DestroyAll can remove
 * them all at once; each trace drops itself from the list when it is destroyed.
 */
using UnityEngine;
using System.Collections;

public class ClassTraceFireBall : MonoBehaviour {
	static ArrayList arrTraceFireBall=new ArrayList();
	void Start(){
		arrTraceFireBall.Add(this);
	}

	public static void DestroyAll(){
		foreach (ClassTraceFireBall item in arrTraceFireBall) {
			UnityEngine.Object.Destroy(item.gameObject);
		}
	}

	public void stopAnim(){
		UnityEngine.Object.Destroy(gameObject);
	}
	
	void OnDestroy () {
		arrTraceFireBall.Remove(this);
	}

}
