/*
 * Moves a finger hint for the fireball icon: the animation event animFingerStartMove saves the
 * current position and walks the hint through arrPointsMove, then continueAnim resumes the
 * animation. Selecting or unselecting the icon, and the animFingerEnded event, put the hint back
 * at the saved position.
 */
using System;
using System.Collections;
using UnityEngine;

public class ClassStartFireball : ClassFingerStart
{
	public Vector2[] arrPointsMove;

	public ClassAnimFingerStartFireball animFingerStartFireball;

	public float speedMove = 0.05f;

	/// <summary>
	/// Stays zero until the first walk; zero is read as "not walked yet".
	/// </summary>
	private Vector2 startPosition = Vector2.zero;

	public override void iconUnselected(object sender)
	{
		// As in iconSelected, a walk that never started leaves the hint where it is.
		if (!startPosition.Equals(Vector2.zero))
		{
			base.transform.position = startPosition;
		}
		gameObject.SetActive(false);
	}

	public override void iconSelected(object sender)
	{
		base.iconSelected(sender);
		if (!startPosition.Equals(Vector2.zero))
		{
			base.transform.position = startPosition;
		}
		animFingerStartFireball.continueAnim();
	}

	public void animFingerStartMove()
	{
		startPosition = base.transform.position;
		StartCoroutine(actionMoveToPoints());
	}

	private IEnumerator actionMoveToPoints()
	{
		float dist = float.MaxValue;
		foreach (Vector2 curPoint in arrPointsMove)
		{
			// The loop stops once the hint is within speedMove of the point, so each point is met
			// only to within one step. For example, a gap of 0.08 becomes 0.03 after one move, and
			// the walk goes on to the next point.
			while (dist > speedMove)
			{
				base.transform.position = Vector2.MoveTowards(base.transform.position, curPoint, speedMove);
				dist = Vector2.Distance(base.transform.position, curPoint);
				yield return new WaitForFixedUpdate();
			}
			dist = float.MaxValue;
		}
		animFingerStartFireball.continueAnim();
	}

	public void animFingerUp()
	{
	}

	public void animFingerEnded()
	{
		base.transform.position = startPosition;
	}
}
