/*
 * Shakes ground up and down. createSeisma stores the rest position and starts a swing that
 * FixedUpdate advances on every physics step through the body, redrawing the outline each time.
 * When the swing ends, cancelSeismaDisaster restores the rest position and posts SEISMA_OVER.
 */
using UnityEngine;

public class ClassGroundSeisma : ClassGroundTectonicUpDown {

	bool isStartSeisma;
	public static string SEISMA_OVER = "SEISMA_OVER";
	float maxPik;
	float curPic;
	float stepPos;
	int coursSwing;
	int coursScale;
	int startScale;
	int minScale;
	int curScale;
	Vector3 startPos;

	public virtual void cancelSeismaDisaster(){
		transform.position = startPos;
		isStartSeisma = false;
		transform.position = startPos;
		NotificationCenter.getI.postNotification(SEISMA_OVER, gameObject);
	}

	public void createSeisma(){
		startPos = transform.position;
		isStartSeisma = true;
		maxPik = 1f;
		curPic = 0;
		stepPos = 0.5f;
		coursSwing = 1;

		coursScale = -6;
		startScale = 130;
		minScale = 30;
		curScale = startScale;
	}

	public override void FixedUpdate(){
		base.FixedUpdate();
		if (isStartSeisma){
			makeSwing();
			updateLine();
		}
	}

	void makeSwing(){

		// Each step moves 0.5/curScale units, and the direction flips when curPic reaches ±1.
		// After each low point, curScale changes by coursScale: it falls from 130 to 28, then
		// rises by 6 per swing, and the shake ends once it passes 130.
		float stepp = stepPos*coursSwing;
		Vector3 newPos = new Vector3(transform.position.x, transform.position.y + stepp/curScale);
		body.MovePosition(newPos);

		curPic += stepp;
		if (Mathf.Abs(curPic) >= Mathf.Abs(maxPik)){
			if (coursSwing == 1){
				coursSwing = -1;
			}else{
				coursSwing = 1;
				curScale += coursScale;
			}
		}
		if (curScale < minScale && coursScale < 0){
			coursScale = -coursScale;
		}else if(curScale > startScale){
			cancelSeismaDisaster();
		}
	}

	public override  void destroy(){
		base.destroy();
	}
}
