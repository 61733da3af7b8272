/*
 * Tutorial dynamite that destroys its own game object on the first endAnim call.
 */
using UnityEngine;

public class ClassTutorealDynamit2 : ClassTutorealDynamit {
	private int countEnd=0;
	public void endAnim(){
		countEnd++;
		if(countEnd>=1){
			DestroyObject(gameObject);
		}
	}
}
