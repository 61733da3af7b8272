/*
 * Flickers the wing sprite by toggling its renderer every second Update while active. Pausing and
 * stop both leave the wings visible.
 */
using UnityEngine;

public class ClassBeeWings : ClassBaseGameObject
{
	bool isVis;
	int step;

	bool isActive = true;

	public override void Start(){
		base.Start();
	}

	public override void removeFirstIfOutOfScreen(){//for bee

	}

	public void stop(){
		render.enabled = true;
		isActive = false;
	}

	public override void Update(){//for bee
		base.Update();
		if (isPause){
			render.enabled = true;
			return;
		}
		if (isActive){
			if (++step > 1){
				isVis = !isVis;
				render.enabled = isVis;
				step = 0;
			}
		}
	}
}
