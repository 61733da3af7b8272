using System.Collections;
using UnityEngine;

/// <summary>
/// Stone that receives an impulse away from the blast point when a blow hits it.
/// </summary>
public class ClassStoneOnBlow : ClassStone
{
	private Vector2 impulse;

	public override void onBlow(Vector3 posBlow, float kForce = 1f)
	{
		if (isAllowImpFromBlow)
		{
			Vector2 posThis = base.transform.position;
			// The force grows with distance from the blast, e.g. mass 2, kForce 1 and koef 1 give
			// 10 per unit of offset.
			float forceScale = 5f * body.mass * kForce * koefImpFromBlow;
			impulse = new Vector2((posThis.x - posBlow.x) * forceScale, (posThis.y - posBlow.y) * forceScale);
			StartCoroutine(startBlow(impulse));
		}
	}

	private IEnumerator startBlow(Vector2 impulse)
	{
		// Each blow's own impulse is applied three physics ticks after it instead of at once.
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		body.AddForce(impulse, ForceMode2D.Impulse);
	}
}
