using System.Collections;
using UnityEngine;

/// <summary>
/// Tectonic tutorial finger: it presses groundForMove with a generated press (the disaster shows
/// the ghost ground, which follows this finger, but never starts), walks along arrPointsMove,
/// releases with a generated release, and returns to where the walk began.
/// </summary>
public class ClassFingerMoveGround : ClassFingerStart {
	public ClassGround groundForMove;

	public Vector2[] arrPointsMove;

	public ClassAnimFingerMoveGround animFingerMoveGround;

	public float speedMove = 0.05f;

	private Vector2 startPosition = Vector2.zero;

	private bool isPress;

	public override void iconSelected(object sender) {
		base.iconSelected(sender);
		StopAllCoroutines();
		isPress = false;
		// A zero startPosition means no walk has started yet.
		if (!startPosition.Equals(Vector2.zero)) {
			transform.position = startPosition;
		}
		animFingerMoveGround.continueAnim();
	}

	public void startMove() {
		startPosition = transform.position;
		isPress = true;
		groundForMove.generateMouseDown();
		StartCoroutine(actionMoveToPoints());
	}

	private IEnumerator actionMoveToPoints() {
		float dist = float.MaxValue;
		foreach (Vector2 curPoint in arrPointsMove) {
			while (dist > speedMove) {
				transform.position = Vector2.MoveTowards(transform.position, curPoint, speedMove);
				dist = Vector2.Distance(transform.position, curPoint);
				yield return new WaitForFixedUpdate();
			}
			dist = float.MaxValue;
		}
		animFingerMoveGround.continueAnim();
	}

	public void animFingerHasUp() {
		// Only a press of its own is released, so no stray release reaches the disaster.
		if (isPress) {
			isPress = false;
			groundForMove.generateMouseUp();
		}
	}

	public void animFingerEnded() {
		transform.position = startPosition;
	}
}
