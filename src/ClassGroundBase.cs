/*
 * Base for rectangular ground that can draw an outline around its box collider, using a
 * LineRenderer on a separate GameObject. Start caches the camera and the collider. createLine must
 * run after Start because updateLine reads the collider, and updateLine can be called again
 * whenever the ground moves. destroy removes the line object before the ground itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ClassGroundBase : ClassStaticObjects {

	public Camera cam;
	GameObject myLine;
	LineRenderer lr;
	public Material matLine;
	BoxCollider2D boxCollider;

	public override void Start(){
		base.Start();
		if (cam == null){
			cam = Camera.main;
		}
		boxCollider = GetComponent<BoxCollider2D>();
	}

	public void createLine(){
		myLine = new GameObject();
		myLine.name = name+"_line";
		myLine.AddComponent<LineRenderer>();
		lr = myLine.GetComponent<LineRenderer>();
		lr.material = matLine;
		Color color = new Color(0.2f, 0.4f, 0.4f, 0.9f);
		lr.SetColors(color, color);
		lr.SetWidth(0.08f, 0.08f);
		lr.sortingLayerName = "lineRock";
		updateLine();
	}

	public void updateLine(){
		// The collider size is used as a world size, and the transform's scale and rotation are
		// ignored, so the outline fits only at scale 1. ClassGroundRazlom bakes its scale into the
		// collider before drawing.
		Vector2 sizeBox = boxCollider.size;
		float halfWidth = sizeBox.x/2;
		float halfHeight = sizeBox.y/2;
		Vector2 pos = transform.position;
		// Seven points trace the whole rectangle and then its right edge twice more.
		Vector3[] point = new Vector3[7];
		point[0] = new Vector3(pos.x+halfWidth, pos.y+halfHeight, 0);
		point[1] = new Vector3(pos.x+halfWidth, pos.y-halfHeight, 0);
		point[2] = new Vector3(pos.x-halfWidth, pos.y-halfHeight, 0);
		point[3] = new Vector3(pos.x-halfWidth, pos.y+halfHeight, 0);

		point[4] = new Vector3(pos.x+halfWidth, pos.y+halfHeight, 0);
		point[5] = new Vector3(pos.x+halfWidth, pos.y-halfHeight, 0);
		point[6] = new Vector3(pos.x+halfWidth, pos.y+halfHeight, 0);

		lr.SetVertexCount(point.Length);
		lr.SetPositions(point);
	}

	public override void removeFirstIfOutOfScreen(){

	}

	public override void destroy(){
		DestroyObject(lr);
		DestroyObject(myLine);
		base.destroy();
	}
}
